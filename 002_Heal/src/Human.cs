/*
 * Base for human characters: builds each one on a copy of the shared human armature, exposes the
 * animation file paths they use, attaches weapons to the hand bones, and adds a scripted skit
 * mode. While a skit is active, Update skips the derived updateImpl and instead runs the chosen
 * skit act (run to a point, looping pose or one-shot animation), each of which turns toward a
 * target azimuth. Visibility is refreshed in both modes, and humans never choose an attack target.
 */
using System;
using Jalvetro;

namespace Heal
{
  // この世界で登場しうる人間 キャラクター
  // Player や NPC に共通の処理を担う
  public abstract class Human : Creature
  {
    public const string ArmatureFilePath = "Application/Data/Arma/HumanArma.txt";
    public const string IdleFilePath = "Application/Data/Anim/Human/Idle.txt";
    public const string CombatSwordFilePath = "Application/Data/Anim/Human/StandSword.txt";
    public const string CombatStaffFilePath = "Application/Data/Anim/Human/StandStaff.txt";
    public const string AttackSwordFilePath = "Application/Data/Anim/Human/AttackSword.txt";
    public const string Attack2SwordFilePath = "Application/Data/Anim/Human/Attack2Sword.txt";
    public const string Attack3SwordFilePath = "Application/Data/Anim/Human/Attack3Sword.txt";
    public const string CastStaffFilePath = "Application/Data/Anim/Human/CastStaff.txt";
    public const string HitFilePath = "Application/Data/Anim/Human/HitSword.txt";
    public const string RunFilePath = "Application/Data/Anim/Human/Run.txt";
    public const string DieFilePath = "Application/Data/Anim/Human/Die.txt";
    public const string SitFilePath = "Application/Data/Anim/Human/Sit.txt";
    public const string SleepFilePath = "Application/Data/Anim/Human/Sleep.txt";
    public const string TumbleFilePath = "Application/Data/Anim/Human/Tumble.txt";

    // 人間に共通の動き
    public const float MoveSpeed = 1f; // 秒速(m/s)

    // 武器
    public HasModel rightWeaponRef = null;
    public HasModel leftWeaponRef = null;

    // skit 用
    protected SkitActType skitAct = SkitActType.Idle;
    protected float targetX = 0f; // 目的地
    protected float targetZ = 0f;
    protected float targetAzimuth = 0f;
    protected string poseAnimFile = null;

    /// <summary>
    /// Every human is 1 by 1 in size, level 0, with attack 10 and defence 0; the armature file must
    /// be loaded into ArmaStock before the first human is built.
    /// </summary>
    public Human(In3D newParent, World newWorldRef, Model newModelRef,
      int newSide, int newMaxHealth)
      : base(newParent, newWorldRef, newModelRef, ArmaStock.GetCopy(ArmatureFilePath)
      , 1, 1
      , newSide, 0, newMaxHealth, 10, 0)
    {
    }
    public override void Update(float dT)
    {
      // 場面転換のためのフラグ
      if(inSkit)
      {
        // In a skit with the Idle act nothing is updated besides visibility.
        if(skitAct == SkitActType.LoopPose)
        {
          updateSkitLoopPose(dT);
        }
        else if(skitAct == SkitActType.OneShot)
        {
          updateSkitOneShot(dT);
        }
        else if(skitAct == SkitActType.Run)
        {
          updateSkitRun(dT);
        }
      }
      else
      {
        this.updateImpl(dT);
      }
      // 画面に写っているかの判定
      updateVisibility();
    }
    public abstract void updateImpl(float dT);

    // HumanModel 依存
    public void SetRightWeapon(HasModel src)
    {
      this.UnequipRightWeapon();
      // src はSolidsに参照で登録されているため、null はきかない
      this.rightWeaponRef = src; 

      // The weapon is parented to the Hand_R bone, then the pose and the bone matrices from the
      // root are refreshed so the weapon's placement follows the current pose at once.
      this.arma.Bones["Hand_R"].AddChild(src); // 装備品の変更点のみ
      this.UpdatePose();  // 変更後アーマチュアの状態を反映
      (this.arma.Bones[this.arma.Root]).UpdateMat(this.Mat);
    }
    public void SetLeftWeapon(HasModel src)
    {
      this.UnequipLeftWeapon();
      // src はSolidsに参照で登録されているため、null はきかない
      this.leftWeaponRef = src; 

      this.arma.Bones["Hand_L"].AddChild(src); // 装備品の変更点のみ 
      this.UpdatePose();  // 変更後アーマチュアの状態を反映
      (this.arma.Bones[this.arma.Root]).UpdateMat(this.Mat);
    }
    public void UnequipRightWeapon()
    {
      // Unequipping only flags the old weapon for removal; the reference field is left as it is.
      if(this.rightWeaponRef != null)
      {
        this.rightWeaponRef.RemoveMe = true;
      }
    }
    public void UnequipLeftWeapon()
    {
      if(this.leftWeaponRef != null)
      {
        this.leftWeaponRef.RemoveMe = true;
      }
    }
    // 火の導入
    public void EquipTorch()
    {
      // The torch is built with no parent, attached to the left hand, and added to the world's
      // Solids.
      Torch torch = new Torch(null, this.worldRef, 0.05f, 0f, 0f);
      this.SetLeftWeapon(torch);
      this.worldRef.Solids.Add(torch);
    }

    // ターゲットはなし
    public override EnemyAttackType GetAttackType()
    {
      // Returning Wait makes UpdateSpriteAttackTarget draw no marker for humans.
      return EnemyAttackType.Wait;
    }

    public override AttackTarget GetAttackTarget()
    {
      return AttackTarget.None;
    }

    public override TankLimb GetTargetLimb()
    {
      return TankLimb.Head;
    }
    // アクションスキット用
    // false の時は Stage.Update から呼ばれるupdateが呼ばれ動くが、
    // true だったら skit用のupdateが呼ばれる
    protected bool inSkit = false;
    // skit フレーム開始命令　これから場面転換を行いたいときに呼ぶ
    public void BeginSkit()
    {
      // Starting a skit resets the act to Idle, so the human stands still until a SetSkit method
      // picks an act.
      this.inSkit = true;
      this.skitAct = SkitActType.Idle;
    }
    // skit フレーム終了
    public void EndSkit()
    {
      this.inSkit = false;
    }
    // skit フレーム内メソッド
    public void SetSkitRun(float newTargetX, float newTargetZ, float newAzimuth)
    {
      this.skitAct = SkitActType.Run;
      this.targetX = newTargetX;
      this.targetZ = newTargetZ;
      this.targetAzimuth = newAzimuth;
    }
    public void SetSkitLoopAnim(string newAnimFilePath)
    {
      this.skitAct = SkitActType.LoopPose;
      this.poseAnimFile = newAnimFilePath;
    }
    public void SetSkitOneShotAnim(string newAnimFilePath)
    {
      this.skitAct = SkitActType.OneShot;
      // The one-shot animation starts immediately and is not looped; the file must already be in
      // AnimStock.
      this.animator.SetAnim(AnimStock.Anims[newAnimFilePath], false);
    }
    public void SetSkitRotY(float newAzimuth)
    {
      // Rotation is set at once and the target is updated too, so a later turn step does not swing
      // back.
      this.SetRotateZYX(0f, Azimuth.ToYAngleRad(newAzimuth), 0f);
      this.targetAzimuth = newAzimuth;

    }
    // フレームは移動しない
    public void SetSkitTurn(float newTargetAzimuth)
    {
      this.targetAzimuth = newTargetAzimuth;
    }
    // 実態
    // ポーズアニメーション
    protected void updateSkitLoopPose(float dT)
    {
      // The pose animation is set on every frame while the act lasts, then the turn step runs.
      this.animator.SetAnim(AnimStock.Anims[this.poseAnimFile], true);
      updateSkitTurn(dT);
    }
    protected void updateSkitOneShot(float dT)
    {
      updateSkitTurn(dT);
    }
    // ダッシュ
    protected void updateSkitRun(float dT)
    {
      // X and Z move independently by MoveSpeed times dT each, snapping to the target once closer
      // than one step; at dT 0.033 each axis moves 0.033 m per frame, so a diagonal path covers
      // more ground per frame than a straight one.
      float speedXZ = MoveSpeed * dT;
      float diffX = targetX - Trans.X;
      if(Math.Abs(diffX) < speedXZ)
      {
        Trans.X = targetX;
      }
      else if(diffX < 0f)
      {
        Trans.X -= speedXZ;
      }
      else if(diffX > 0f)
      {
        Trans.X += speedXZ;
      }
      float diffZ = targetZ - Trans.Z;
      if(Math.Abs(diffZ) < speedXZ)
      {
        Trans.Z = targetZ;
      }
      else if(diffZ < 0f)
      {
        Trans.Z -= speedXZ;
      }
      else if(diffZ > 0f)
      {
        Trans.Z += speedXZ;
      }
      // 実装：ひとまず進む目的地にモーション終了後ターンする
      if(Trans.X == targetX && Trans.Z == targetZ)
      {
        // On arrival the idle loop plays and the human keeps turning toward the target azimuth.
        this.animator.SetAnim(AnimStock.Anims[IdleFilePath], true);
        // 目的地に進んだ後は、旋回だけは行う
        updateSkitTurn(dT);
        // Run で行っているターンが終わったら終了
        if(this.GetRotateY() == Azimuth.ToYAngleRad(targetAzimuth))
        {
          // The act returns to Idle only when the rotation equals the target exactly, which relies
          // on the snap in updateSkitTurn.
          this.skitAct = SkitActType.Idle;
        }
      }
      else
      {
        // ここに来たということは、目的地に到達していないから、
        // 目的地に対して回頭する
        this.SetRotateZYX(0f, Azimuth.ToYAngleRad(Azimuth.PosToAzimuth(diffX, diffZ)), 0f);
        // While moving, the human faces its direction of travel from the remaining X and Z
        // distance and plays the run loop.
        this.animator.SetAnim(AnimStock.Anims[RunFilePath], true);
      }
    }
    // オプションで回頭（呼び出すと、Rotateを上書きしてしまう。）
    protected void updateSkitTurn(float dT)
    {
      float curAzimuth = this.GetRotateYDeg();
      float tarAzimuth = Azimuth.ToYAngleDeg(this.targetAzimuth);
      float subAzimuth = AngleDeg.SubDeg(curAzimuth, tarAzimuth);
      // Turns at 720 degrees per second in the direction given by the sign of the AngleDeg.SubDeg
      // difference, snapping once within one step; at dT 0.033 a step is about 24 degrees, so a 90
      // degree turn takes three steps and snaps on the fourth frame.
      float turnSpeed = 720f * dT;
      if(Math.Abs(subAzimuth) < turnSpeed)
      {
        curAzimuth = tarAzimuth;
      }
      else if(subAzimuth < 0f)
      {
        curAzimuth -= turnSpeed;
      }
      else if(subAzimuth > 0f)
      {
        curAzimuth += turnSpeed;
      }
      // Setting the rotation here replaces any X or Z rotation with zero.
      this.SetRotateZYXDeg(0f, curAzimuth, 0f);
    }
    protected enum SkitActType
    {
      Idle,     // 立ち止まっている
      LoopPose, // その場でポーズを続ける
      Run,      // ダッシュで目的のXZに移動
      OneShot,  // 1回だけ
    }
  }
}
