/*
 * Provides the shared behaviour of a battle enemy; subclasses supply the concrete attacks. The
 * constructor pulls model, size and level-scaled stats from EnemyDB and places the enemy on its
 * post, which Revolver converts from rank and file. Update runs once per frame as a timer-driven
 * state machine. Health reaching zero starts the death sequence and the reward. When actionTime
 * runs out, the current action's end is resolved, or the enemy walks back to its post and idles.
 * Attack selection (MakeNextAttack, setRandomTarget) stores a target that ActOnPost later checks
 * before BeginAttack. dropReward adds bonus-scaled XP to the world and may spawn one floor item.
 */
using System;
using System.Collections.Generic;
using Jalvetro;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Heal
{
	// 敵クラス
	public abstract class Enemy : Creature, IHasPost
	{
		// 定義ID
		protected EnemyType enemyDef;

		// 当然テーブル化
		protected readonly float xpRatio;
		
		// 基礎移動速度
		protected float moveSpeed;
		
		// 行動時の移動先
		protected int rank;
		protected int file;
		protected float postX;
		protected float postZ;
		
		// 次の攻撃
		protected EnemyAttackType nextAttackType = EnemyAttackType.Wait;
		protected AttackTarget nextTarget;
		protected TankLimb nextTargetLimb;
		
		// 記録用
		protected bool moved = false;
		
		// constructer
		public Enemy(In3D newParent, World newWorldRef,
		                     EnemyType defID,
		                     int newLevel,
		                     int newRank, int newFile)
			: base(newParent, newWorldRef,
		           ModelStock.GetRef(EnemyDB.Params[defID].ModelFilePath),
		           ArmaStock.GetCopy(EnemyDB.Params[defID].ArmalFilePath),
		           EnemyDB.Params[defID].SizeW,
		           EnemyDB.Params[defID].SizeD,
		           1,// defence
		           newLevel,
		           EnemyParam.CalcMaxHealth(newLevel, EnemyDB.Params[defID].HealthMax),
		           EnemyParam.CalcAtk(newLevel, EnemyDB.Params[defID].Atk),
		           EnemyParam.CalcDef(newLevel, EnemyDB.Params[defID].DefRatio)
		           )
		{
			enemyDef = defID;
			// Per-type XP multiplier. It is applied in calcXP after the level-based base value.
			xpRatio = EnemyDB.Params[defID].Xp;
			moveSpeed = EnemyDB.Params[defID].MoveSpeed;
			
			rank = newRank;
			file = newFile;
			// The post is the world position derived from rank and file and the footprint size.
			// The enemy starts on it, and Update keeps walking it back there.
			postX = newWorldRef.Revolver.FileToX(newFile, EnemyDB.Params[defID].SizeW);
			postZ = newWorldRef.Revolver.RankToZ(newRank, EnemyDB.Params[defID].SizeD);
			
			Trans.X = postX;
			Trans.Y = 0.0f;
			Trans.Z = postZ;
			
			setAnim(MotionType.Combat, true);
			// Starting each enemy at a random point in its combat loop keeps a group from
			// animating in lockstep.
			animator.SetTimeRatio(Jalvetro.Random.GetFloat(0.0f, 1.0f));
		
			SetRotateZYX(0.0f, 0.0f, 0.0f);
		
			initializeAnimPathes();
		}
		
		/// <summary>
		/// The finalizer also releases effect objects. Any removeEffect override therefore has to
		/// tolerate being called again after the corpse cleanup has already called it.
		/// </summary>
		~Enemy()
		{
			removeEffect();
		}
		
		// アニメパスの初期化
		public void initializeAnimPathes()
		{
			// Copies the seven motion paths for this enemy's definition into animFilePathes. The
			// constructor calls it once, after setAnim.
			animFilePathes.Add(MotionType.Idle,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Idle]);
			animFilePathes.Add(MotionType.Combat,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Combat]);
			animFilePathes.Add(MotionType.Attack,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Attack]);
			animFilePathes.Add(MotionType.Attack2,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Attack2]);
			animFilePathes.Add(MotionType.Cast,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Cast]);
			animFilePathes.Add(MotionType.Hit,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Hit]);
			animFilePathes.Add(MotionType.Run,
			                   EnemyDB.Params[enemyDef].AnimFilePathes[MotionType.Run]);
		}

		// 行動終了時の処理
		public abstract void solveActEndAttack(float dT);
		public abstract void solveActEndSkill(float dT);

		// 更新処理
		public sealed override void Update(float dT)
		{
			// Timerによるほかはここで
			Atk = BaseAtk;
			// The attack boost is reapplied each frame from BaseAtk. It gives 1.5x while
			// AtkIncreaseTime is positive, and the timer is floored at zero.
			if(AtkIncreaseTime > 0.0f) Atk = (int)(BaseAtk*1.5f);
			AtkIncreaseTime = System.Math.Max(0.0f, AtkIncreaseTime - dT);
			
			// 死亡 Health <= 0 でも動く
			// そもそもここでも行動時間減らしてたから動いちゃうんだな
			if(action != ActionType.Die && Health <= 0)
			{
				// The action != Die check makes this branch, and so the reward, run once per
				// death. Banish sets action to Die itself, so a banished enemy never reaches
				// dropReward.
				beginDie();
				
				// 戦闘結果が決まった時点で報酬
				dropReward();
			}
			
			// 行動終了時間は減算する
			if(actionTime > 0.0f)
			{
				actionTime -= dT;
			}

			// 行動時時間が０いかになったら行動開始
			if(actionTime <= 0.0f)
			{
				// 死体のクリーンアップ
				if(action == ActionType.Die && actionPhase == 0)
				{
					// The corpse is removed only after the 1-second death timer from beginDie runs
					// out with phase 0.
					removeEffect();
					RemoveMe = true;
					return;
				}
				// 攻撃行動
				else if(action == ActionType.Attack)
				{
					// Subclasses decide what happens when an attack or skill finishes, typically
					// changing action and actionTime.
					solveActEndAttack(dT);
				}
				// スキル行動
				else if(action == ActionType.Skill)
				{
					solveActEndSkill(dT);
				}
				else
				{
					// 移動
					if(Trans.X != postX || Trans.Z != postZ)
					{
						// The exact comparison works because updatePos snaps onto the post once
						// within one step.
						setAnim(MotionType.Run, true);
						updatePos(dT);
					}
					else
					{
						// ここで移動が終わってアイドルのフェイズ
						// 構えるやつと探すやつがきちんと区切ってある
						if(moved)
						{
							// The first idle frame after walking picks a random idle motion. Later
							// frames queue the idle or combat stance that fits Objective.
							setAnimWithRandom(MotionType.Idle);
							moved = false;
						}
						else
						{
							if(Objective == ObjectiveType.Search) setNextAnim(MotionType.Idle, true);
							if(Objective == ObjectiveType.Combat) setNextAnim(MotionType.Combat, true);
						}
					}
				}
			}
			
			// ここで倒れる演出をやるというなんか凄く駄目ぽ
			if(action == ActionType.Die)
			{
				// While dying, the body rises, slides back along Z and tips over about X each
				// frame, until the corpse is removed.
				Trans.Y += 4.0f * dT;
				Trans.Z += -10.0f * dT;
				MultiplyQuaFromLeft(Quate.RotationX(20.0f*dT));
			}
			
			// 反応フェイズ 関数にしとく
			if(action == ActionType.Idle)
			{
				// Reactions are processed only while the action is Idle.
				updateReaction(dT);
			}

			updateEffect(dT);
			
			// 描画有無更新
			updateVisibility();
		}
		
		// 敵は基本的にどこに向かうのか決まっている
		protected virtual void updatePos(float dT)
		{
			float toX = postX;
			float toZ = postZ;
			
			// X軸方向へ目的地を目指して移動
			float moveToX = toX - Trans.X;
			// Each axis moves independently by the same step, so a diagonal walk covers up to
			// about 1.41 times moveSpeed. Example: moveSpeed 2 and dT 0.5 give a step of 1. A
			// remaining X gap of 0.4 snaps straight to the post.
			float movedis = moveSpeed*dT;
			if(System.Math.Abs(moveToX) < movedis)// 誤差なら
			{
				Trans.X = toX;
			}
			else if(moveToX < 0)
			{
				Trans.X -= movedis;
			}
			else if(moveToX > 0)
			{
				Trans.X += movedis;
			}
			
			// Z軸方向へ目的地を目指して移動
			float moveToZ = toZ - Trans.Z;
			if(System.Math.Abs(moveToZ) < movedis)// 誤差なら
			{
				Trans.Z = toZ;
			}
			else if(moveToZ < 0)
			{
				Trans.Z -= movedis;
			}
			else if(moveToZ > 0)
			{
				Trans.Z += movedis;
			}
			
			// 記録
			moved = true;
		}
		
		// 反応を返す処理
		protected virtual void updateReaction(float dT)
		{
		}
		
		// 付加エフェクトの演出
		protected virtual void updateEffect(float dT)
		{
		}
		
		// オブジェ類を削除 
		protected virtual void removeEffect()
		{
		}
		
		// 攻撃情報を返す
		public override EnemyAttackType GetAttackType() {return nextAttackType;}
		public override AttackTarget GetAttackTarget() {return nextTarget;}
		public override TankLimb GetTargetLimb() {return nextTargetLimb;}
		
		// 攻撃
		public abstract void MakeNextAttack();
		public abstract override void BeginAttack();
		/// <summary>
		/// A hit interrupts any action for 0.7 seconds with a non-looping hit animation.
		/// </summary>
		public override void BeginHit()
		{
			action = ActionType.Hit;
			actionPhase = 0;
			actionTime = 0.7f;
			setAnim(MotionType.Hit, false);
		}
		
		// 攻撃でまちかまえてる位置に着いたあとに攻撃を行う
		public void ActOnPost()
		{
			// 攻撃対象の指定がされているなら
			// 指定位置が破壊されていたらスキップ
			if(nextAttackType == EnemyAttackType.Wait) return;
			// A Wait plan never attacks. A planned hit on a specific limb is dropped if that limb
			// was destroyed while the enemy was moving.
			if(nextTarget == AttackTarget.Specific)
			{
				if(worldRef.TankRef.IsLimbDead(nextTargetLimb)) return;
			}
			
			BeginAttack();
		}
		
		// 一列目
		public void ActOnPost1stRank()
		{
		}
		
		// 具体的な関数群
		
		// 壊れていない部位からランダムに攻撃対象を選ぶ
		protected void setRandomTarget()
		{
			// Only limbs that are still alive can be chosen. If every limb is dead, the target is
			// None, which the dealDamage helpers do not special-case.
			List<TankLimb> candidates = new List<TankLimb>();
			if(!worldRef.TankRef.IsLimbDead(TankLimb.Head)) candidates.Add(TankLimb.Head);
			if(!worldRef.TankRef.IsLimbDead(TankLimb.Torso)) candidates.Add(TankLimb.Torso);
			if(!worldRef.TankRef.IsLimbDead(TankLimb.ArmL)) candidates.Add(TankLimb.ArmL);
			if(!worldRef.TankRef.IsLimbDead(TankLimb.ArmR)) candidates.Add(TankLimb.ArmR);
			if(!worldRef.TankRef.IsLimbDead(TankLimb.Legs)) candidates.Add(TankLimb.Legs);
			if(candidates.Count > 0)
			{
				int index = Jalvetro.Random.GetInt(0, candidates.Count-1);
				nextTarget = AttackTarget.Specific;
				nextTargetLimb = candidates[index];
			}
			else
			{
				nextTarget = AttackTarget.None;
			}
		}
		
		// 指定部位にダメージ
		protected void dealDamageToTank(int atk)
		{
			// Damage is skipped if the chosen limb died between planning and impact.
			if(!worldRef.TankRef.IsLimbDead(nextTargetLimb))
			{
				worldRef.TankRef.HitAttack(nextTargetLimb, atk, false);
			}
		}
		
		// 全部位にダメージ
		protected void dealDamageToAllLimbs(int atk)
		{
			worldRef.TankRef.HitAttackToAllLimbs(atk, false);
		}

		// 死亡処理
		protected void beginDie()
		{
			// The phase must be 0 and the timer 1 second for Update's corpse cleanup to fire once
			// the timer expires.
			action = ActionType.Die;
			actionPhase = 0;
			actionTime = 1.0f;
		}
		
		// 倒した時の獲得XP計算
		private float calcXP()
		{
			// The base reward follows the XP curve up to level 19, then grows linearly: +200 per
			// level to 29, +500 per level to 39, then +1000 per level. Example: level 25 gives
			// XPToNext(19) + 6*200. Level 30 gives XPToNext(19) + 2000 + 500.
			int bothXp = 0;
			if(Level < 20)
				bothXp = XP.GetXPToNextLevel(Level);
			else if(Level < 30)
				bothXp = XP.GetXPToNextLevel(19)
					+ (Level-19)*200;
			else if(Level < 40)
				bothXp = XP.GetXPToNextLevel(19) + 2000
					+ (Level-29)*500;
			else
				bothXp = XP.GetXPToNextLevel(19) + 2000 + 5000
					+ (Level-39)*1000;
			// The result never drops below 0.1, even with a zero ratio.
			return System.Math.Max(0.1f, bothXp * xpRatio);
		}
		
		// 報酬処理
		// 第二拡張という奴で色々追加
		protected void dropReward()
		{
			// Bonus is a sum of whole-number percentages from permanent upgrades. Each non-zero
			// part also posts a message built from a template plus the number.
			int bonus = 0;
			
			// 過剰撃破
			if(overkilled) // 今まで使われないフラグだったので第二拡張で実装
			{
				int boonus = Holdings.GetUpgraded(Permanent.Overkill) * 2;
				bonus += boonus;
				if(boonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.OverkillBonus] + boonus + "%）");
			}// 点火したたいまつが一つ
			int torchBonus = 0;
			// Applies when fewer than two torches are counted (0 or 1).
			if(worldRef.TorchCount < 1 + 1)
			{
				torchBonus = Holdings.GetUpgraded(Permanent.LessTorch) * 3;
			}
			bonus += torchBonus;
			if(torchBonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.LessTorchBonus] + torchBonus + "%）");
			// 損壊した部位がいくつ
			int brokenCount = 0;
			foreach(TankLimb limb in System.Enum.GetValues(typeof(TankLimb)))
			{
				if(worldRef.TankRef.IsLimbDead(limb)) brokenCount++;
			}
			if(brokenCount > 0)
			{
				// Scales with the number of destroyed limbs. Example: 2 broken limbs and upgrade
				// level 3 give 2*3*3 = 18%.
				int brokenBonus = brokenCount * Holdings.GetUpgraded(Permanent.Injured) * 3;
				bonus += brokenBonus;
				if(brokenBonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.InjuredBonus] + brokenBonus + "%）");
			}
			// 全部位が無傷か
			bool dirty = false;
			foreach(TankLimb limb in System.Enum.GetValues(typeof(TankLimb)))
			{
				// Any limb below its maximum health, including a dead one, cancels the Recovered
				// bonus.
				if(worldRef.TankRef.LimbHealths[limb] < worldRef.TankRef.LimbHealthsMax[limb])
					dirty = true;
			}
			if(!dirty)
			{
				int blancoBonus = Holdings.GetUpgraded(Permanent.Recovered) * 3;
				bonus += blancoBonus;
				if(blancoBonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.RecoveredBonus] + blancoBonus + "%）");
			}
			// 最初の3体
			if(worldRef.SlayedCountInTier < 3)
			{
				// SlayedCountInTier is incremented only after this check, so the kills counted as
				// 0, 1 and 2 earn it.
				int front3Bonus = Holdings.GetUpgraded(Permanent.First3) * 10;
				bonus += front3Bonus;
				if(front3Bonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.First3Bonus] + front3Bonus + "%）");
			}
			// 生き残りは君ひとりか
			int aliveCount = 0;
			// This enemy already counts as a corpse here, because beginDie ran just before
			// dropReward set its action to Die. It is therefore not included in aliveCount.
			foreach(Creature creature in worldRef.Creatures)
			{
				// 死体は除く
				if(creature.Health <= 0 && creature.GetActionType() == ActionType.Die)
				{
					
				}
				else
				{
					// 生存者数増やし
					aliveCount++;
				}
			}
			if(aliveCount <= 2)// 自分と一体だけ 相打ちか
			{
				int lastBonus = Holdings.GetUpgraded(Permanent.Last1) * 20;
				bonus += lastBonus;
				if(lastBonus > 0) worldRef.AddMessage(MessageDB.Params[MessageType.Last1Bonus] + lastBonus + "%）");
			}
			
			// 取得XPの計算
			float xp = calcXP() * worldRef.XpGain.GetRatio();
			if(bonus > 0) xp += xp * (float)bonus * 0.01f;// 第二拡張で追加した報酬による加算
			xp = System.Math.Max(0.1f, xp * 0.6f);
			worldRef.Xp += xp;
			worldRef.XpTotal += xp;// XP総量の更新
			worldRef.SubXp += xp;// サブダンジョンのXP獲得機能
			worldRef.XPShowTime = 2.0f;// xp表示時間を設定
			
			worldRef.SlayedCountInTier++; // 敵撃破数増やし
			
			// ドロップアイテム
			int rate;
			ItemType drop;
			float dropRate;

			// Drop entries are rolled in order. The break lets at most one item drop, so earlier
			// entries effectively get priority.
			for(int i=0; i<EnemyDB.Params[enemyDef].Drop.Count; i++)
			{
				drop = EnemyDB.Params[enemyDef].Drop[i];
				dropRate = EnemyDB.Params[enemyDef].DropRatioPCent[i] * 0.01f;
				// 抽選処理
				if(Jalvetro.Random.GetBool(dropRate))
				{
					// 発生座標
					// rankとfileをここで入れる 死体はDecollerが無いから
					rate = rank;
					// 生成
					ItemOnFloor item = new ItemOnFloor(worldRef.ObjRoot,
					                                   worldRef,
					                                   drop,
					                                   Trans.X, 0, Trans.Z,
					                                   rate, file,
					                                   Trans.X, Trans.Z);
					worldRef.Solids.Add(item);
					worldRef.Revolver.AddRef(rate, file, item);
					break;
				}
			}
		}
		
		// posをセット
		// ひとまずrankとfileを外から設定
		public void SetPost(int r, int f)
		{
			// Only the target changes here. The enemy walks there in later Update calls unless
			// MoveToPost teleports it.
			rank = r;
			file = f;
			postX = worldRef.Revolver.FileToX(f, sizeW);
			postZ = worldRef.Revolver.RankToZ(r, sizeD);
		}
		
		// 持ち場に再配置
		public void MoveToPost()
		{
			Trans.X = postX;
			Trans.Z = postZ;
		}
		
		// 場所についてるか
		public bool IsOnPost()
		{
			// Unlike the exact check in Update, this test allows a 0.1 tolerance on each axis.
			if(System.Math.Abs(Trans.X - postX) < 0.1f
			  && System.Math.Abs(Trans.Z - postZ) < 0.1f)
				return true;
			else
				return false;
		}
		
		// 即座に倒す
		public void Banish()
		{
			// Setting action to Die here skips both Update's death branch and the reward.
			Health = 0;
			beginDie();
		}
	}
	
}
