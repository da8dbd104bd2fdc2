/*
 * Base for living things in the world: holds side, level, health, attack and defence stats, the
 * current action with its phase and time, and a table from motion type to animation file.
 * Construction registers a round shadow in the world's VFX list, and damage and attack boosts each
 * add a floating view to the world's damage list. Animation helpers look up cached animations by
 * path, and derived classes supply Update, attack and hit handling and the choice of attack
 * target.
 */
using System;
using System.Collections.Generic;
using Jalvetro;
using Random = Jalvetro.Random;

namespace Heal
{
  // 生物
  public abstract class Creature : HasAnim, IHasShadow
  {
    // 非外部参照変数
    protected int sizeW = 1; // どのくらいの大きさ
    protected int sizeD = 1;

    // 外部からの参照が許される変数
    public int Side; // player enemy など
    public ObjectiveType Objective = ObjectiveType.Search;
    public int Level; // レベル
    public int HealthMax; // HP最大
    public int Health; // 現在のHP
    public int BaseAtk; // 基礎攻撃力
    public int Atk; // 補正後攻撃力（▲を実功補正と表記）
    public int BaseDef; // 基礎防御力
    public int Def; // 補正後防御力（■を実功補正と表記）
    public float AtkIncreaseTime = 0f;

    // Stateの上に存在する概念
    protected ActionType action = ActionType.Idle;
    public ActionType GetActionType(){return action;}
    // actionに付随する個別情報
    protected int actionPhase = 0;
    public int GetActionPhase() {return actionPhase;}
    // ActionType, ActionPhase の時刻を見る
    protected float actionTime = 0f;

    // アニメーションファイルパス(敵によって行動が異なったりするので、持っている)
    protected Dictionary<MotionType, string> animFilePathes = new Dictionary<MotionType, string>();
    // world 参照
    protected World worldRef = null;

    protected bool overkilled = false; 

    public abstract void Update(float dT);
    public abstract void BeginAttack();
    public abstract void BeginHit();

    public bool CheckRemove(){return RemoveMe;}

    // 画面に写っているかで姿勢計算の有無を切り替える
    protected void updateVisibility()
    {
      float x, y;
      // Visibility is judged from the creature's origin projected to screen, accepting x from -480
      // to 1440 and y from -272 to 816.
      worldRef.MainCamera.TransWorldPosToScreen(out x, out y, Trans.X, Trans.Y, Trans.Z);
      // Half a screen of margin keeps a large body posed while its feet are just off screen.
      UpdatePoseEnable = (x > -480f && x < 1440f && y > -272f && y < 816f);
    }

    /// <summary>
    /// Health starts full and Atk and Def start at their base values; the shadow is created with
    /// this creature as its owner and added to the world's VFXs as a side effect of construction.
    /// </summary>
    public Creature(In3D newParent, World newWorldRef, Model newModelRef, Arma newArma
        , int newSizeW, int newSizeD
        , int newSide, int newLevel, int newMaxHealth, int newAtk, int newDef)
      : base(newParent, newArma)
    {
      worldRef = newWorldRef;
      ModelRef = newModelRef;
      sizeW = newSizeW;
      sizeD = newSizeD;
      Side = newSide;
      Level = newLevel;
      HealthMax = newMaxHealth;
      Health = HealthMax;
      BaseAtk = newAtk;
      Atk = BaseAtk;
      BaseDef = newDef;
      Def = newDef;

      action = ActionType.Idle;
      actionPhase = 0;
      actionTime = 0f;

      // このオブジェクトに結び付けられる影オブジェクト
      RoundShadow roundShadow
        = new RoundShadow(newWorldRef.ObjRoot, newWorldRef, this);
      newWorldRef.VFXs.Add(roundShadow);
    }
    /// <summary>
    /// Queues the Idle or Combat loop after the current animation depending on the objective, and
    /// plays nothing new if that motion has no file path.
    /// </summary>
    protected void beginActIdle()
    {
      action = ActionType.Idle;
      // 索敵行動中のモーション
      if(Objective == ObjectiveType.Search) setNextAnim(MotionType.Idle, true);
      // 戦闘行動中の待機は、警戒風味
      if(Objective == ObjectiveType.Combat) setNextAnim(MotionType.Combat, true);
    }
    // アニメーションをBasePoseに
    protected void setAnim(MotionType mType, bool loop)
    {
      // 無いキーでDictionaryを検索してはいけない
      if(!animFilePathes.ContainsKey(mType)) return;
      if(animFilePathes[mType]==null) return;
      // The path must already be loaded through AnimStock.AddFromFile, since Anims is indexed
      // directly and throws for an unknown key.
      this.animator.SetAnim(AnimStock.Anims[animFilePathes[mType]], loop);
    }
    // 次のアニメーション(現在再生中のアニメーションの長さをもとに時刻を進める)
    protected void setNextAnim(MotionType mType, bool loop)
    {
      if(!animFilePathes.ContainsKey(mType)) return;
      if(animFilePathes[mType]==null) return;
      this.animator.SetNextAnim(AnimStock.Anims[animFilePathes[mType]], loop);
    }
    // Idle用のモーションだけランダムで、どのくらいの位置に持ち上げて始めるか
    protected void setAnimWithRandom(MotionType mType)
    {
      if(!animFilePathes.ContainsKey(mType)) return;
      if(animFilePathes[mType]==null) return;
      this.animator.SetAnim(AnimStock.Anims[animFilePathes[mType]], true);
      // Starting at a random point of the loop keeps creatures that begin the same motion together
      // from moving in step.
      this.animator.SetTimeRatio(Random.GetFloat(0f, 1f));
    }
    // ダメージを受く
    public void DealDamage(int atk, bool isCritical)
    {
      // クリティカルで無いなら、減算しなければならない
      int damage = atk;
      // Integer division halves defence: atk 10 against Def 5 gives max(1, 10 - 2) = 8, and any
      // non-critical hit deals at least 1; a critical hit ignores defence.
      if(!isCritical) damage = Math.Max(1, atk-Def/2);

      // Overkill means the hit is at least twice the remaining health, for example 8 damage
      // against 4 health.
      if(Health*2f<=damage) overkilled = true;// 倒した時に overkilled
      // HPを減算する
      Health = Math.Min(Math.Max(Health-damage,0),HealthMax);
      // 数値を表示
      DamageView dView = new DamageView(
        worldRef.ObjRoot, 
        worldRef, 
        DamageView.ViewType.Health, 
        damage, isCritical, 
        Trans.X, Trans.Y, Trans.Z);
      // The view is queued in the world's damage list and shows the damage after defence rather
      // than the raw atk.
      worldRef.Damages.Add(dView);
    }
    public void IncreaseAtk(float time)
    {
      // Keeps the longer of the remaining and requested boost time, so a shorter boost never cuts
      // an active one short; the view carries 0 as its value.
      AtkIncreaseTime = Math.Max(AtkIncreaseTime, time);
      DamageView dView = new DamageView(
        worldRef.ObjRoot, 
        worldRef, 
        DamageView.ViewType.AtkIncrease, 0, false, 
        Trans.X, Trans.Y, Trans.Z);
      worldRef.Damages.Add(dView);
    }
    public int GetSizeW(){return sizeW;}
    public int GetSizeD(){return sizeD;}
    public float GetTransX(){return Trans.X;}
    public float GetTransY(){return Trans.Y;}
    public float GetTransZ(){return Trans.Z;}
    // 接触したら
    public void CreateVFXImpulse(float x, float y, float z)
    {
      // The azimuth points from this creature toward the contact point in the XZ plane; the effect
      // is shifted by the -0.3 offset rotated to that azimuth and raised 0.5.
      float azimuth = Azimuth.PosToAzimuth(x-Trans.X, z-Trans.Z);
      float transX = Azimuth.RotateX(azimuth, 0f, -0.3f);
      float transY = 0.5f;
      float transZ = Azimuth.RotateZ(azimuth, 0f, -0.3f);
      VFX impulse = new Impulse(
        worldRef.ObjRoot, 
        worldRef, 
        x+transX, y+transY, z+transZ, 
        azimuth);
      worldRef.VFXs.Add(impulse);
    }
    // 斬られたら
    public void CreateVFXSpark(float x, float y, float z, float r, float g, float b)
    {
      float azimuth = Azimuth.PosToAzimuth(x-Trans.X, z-Trans.Z);
      float transX = Azimuth.RotateX(azimuth, 0f, -0.5f);
      float transY = 0.5f;
      float transZ = Azimuth.RotateZ(azimuth, 0f, -0.5f);
      // Four sparks share one spawn point, shifted by the -0.5 offset rotated to the azimuth and
      // raised 0.5.
      for(int i=0;i<4;i++)
      {
        VFX test = new Spark(worldRef.ObjRoot, worldRef, x+transX, y+transY, z+transZ, 
          r, g, b);
        worldRef.VFXs.Add(test);
      }
    }
    // 削られたら
    public void CreateVFXSplash(float x, float y, float z, float r, float g, float b, float a)
    {
      float azimuth = Azimuth.PosToAzimuth(x-Trans.X, z-Trans.Z);
      float transX = Azimuth.RotateX(azimuth, 0f, 2f);
      float transZ = Azimuth.RotateZ(azimuth, 0f, 2f);
      // Three splashes spawn at the unshifted hit point, each given the 2 offset rotated to the
      // azimuth as separate arguments.
      for(int i=0;i<3;i++)
      {
        VFX test = new Splash(
          worldRef.ObjRoot, 
          worldRef, 
          x, y, z, 
          transX, 0f, transZ, 
          r, g, b, a);
        worldRef.VFXs.Add(test);
      }
    }
    public void UpdateSpriteAttackTarget(Spriter spriterRef)
    {
      EnemyAttackType attackType = this.GetAttackType();
      // Creatures whose attack type is Wait get no target marker; otherwise the marker sits above
      // the creature at Y plus 0.5 plus half of sizeD, which is 1.0 for a size of 1.
      if(attackType == EnemyAttackType.Wait) return;
      AttackTarget atkTarget = this.GetAttackTarget();
      float x, y;
      worldRef.MainCamera.TransWorldPosToScreen(out x, out y, 
        Trans.X, Trans.Y+0.5f+sizeD*0.5f, Trans.Z);
      TargetLimbView.UpdateSprite(spriterRef, x, y, atkTarget, this.GetTargetLimb());
    }
    public enum ObjectiveType
    {
      Search, // 戦闘開始前のアイドル状態
      Combat, // 戦闘開始後の待機状態
    }
    /// <summary>
    /// Action is the coarse behaviour, while actionPhase and actionTime track progress within it.
    /// </summary>
    public enum ActionType
    {
      Idle, // 通常
      Attack, // 攻撃
      Hit, // ダメージを受けた
      Die, // HP0になったとき
      Skill, // スキル
      Item, // アイテム
    }
    public enum MotionType
    {
      Idle, // どうしているか
      Combat, // どうしているか
      Attack, // 攻撃１
      Attack2, // 攻撃２
      Cast, // スキル
      Hit, // しげき
      Run, // 逃げるとき
    }

    // ターゲットの決定と攻撃を行う
    public abstract EnemyAttackType GetAttackType();
    public abstract AttackTarget GetAttackTarget();
    public abstract TankLimb GetTargetLimb();
  }
}
