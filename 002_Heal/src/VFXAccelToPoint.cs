/*
 * Moves an effect toward a fixed target point. Each frame, velocity gains acceleration along the
 * direction to the target and is capped at speedMax. The effect snaps exactly onto the target once
 * the next step would reach it. Subclasses call UpdateTrans each frame and can read IsArrived to
 * finish, and may change accel between calls.
 */
using Jalvetro;
using System;

namespace Heal
{
	// ある座標に向かって近づいて行くタイプの演出エフェクト
	public abstract class VFXAccelToPoint : VFX
	{
		// パラメータ
		protected float targetX;
		protected float targetY;
		protected float targetZ;
		protected float veloX;
		protected float veloY;
		protected float veloZ;
		protected float speedMax;
		protected float accel;
		
		// constructer
		public VFXAccelToPoint(In3D newParent, World newWorldRef,
		                       float newX, float newY, float newZ,
		                       float newTargetX, float newTargetY, float newTargetZ,
		                       float newVeloX, float newVeloY, float newVeloZ,
		                       float newSpeedMax, float newAccel,// パラメータ
		                       bool newDeapthEnable)
			: base(newParent, newWorldRef, newDeapthEnable)
		{
			Trans.X = newX;
			Trans.Y = newY;
			Trans.Z = newZ;
			
			targetX = newTargetX;
			targetY = newTargetY;
			targetZ = newTargetZ;
			veloX = newVeloX;
			veloY = newVeloY;
			veloZ = newVeloZ;
			speedMax = newSpeedMax;
			accel = newAccel;
		}
		
		public void UpdateTrans(float dT)
		{
			// Once arrived, velocity is zeroed and position is left alone. Because arrival snaps
			// to the exact target, this exact-equality test holds from then on.
			if(IsArrived())
			{
				// 到達していたら何もしない
				veloX = 0.0f;
				veloY = 0.0f;
				veloZ = 0.0f;
			}
			else
			{
				// 目的地へのベクトル
				float vX = targetX - Trans.X;
				float vY = targetY - Trans.Y;
				float vZ = targetZ - Trans.Z;
	
				// 距離
				float length = (float)System.Math.Sqrt(vX*vX + vY*vY);
				// This is the full 3D distance, computed in two steps.
				length = (float)System.Math.Sqrt(length*length + vZ*vZ);
				
				// 速度変化
				veloX += accel * dT * (vX/length);
				veloY += accel * dT * (vY/length);
				veloZ += accel * dT * (vZ/length);
				
				// 速度制限
				float speed = (float)System.Math.Sqrt(veloX*veloX + veloY*veloY);
				speed = (float)System.Math.Sqrt(speed*speed + veloZ*veloZ);
				if(speed > speedMax)
				{
					// Scaling all three components keeps the direction and sets the speed to
					// exactly speedMax. The speed is then recomputed for the arrival test.
					veloX = veloX * speedMax / speed;
					veloY = veloY * speedMax / speed;
					veloZ = veloZ * speedMax / speed;
					speed = (float)System.Math.Sqrt(veloX*veloX + veloY*veloY);
					speed = (float)System.Math.Sqrt(speed*speed + veloZ*veloZ);
				}
				
				// 移動先が到達距離（今回の移動量）に満たない場合
				if(length < speed * dT)
				{
					// 目的地に到着
					Trans.X = targetX;
					Trans.Y = targetY;
					Trans.Z = targetZ;
				}
				else
				{
					// 移動
					Trans.X += veloX * dT;
					Trans.Y += veloY * dT;
					Trans.Z += veloZ * dT;
				}
			}
		}
		
		// 判定
		public bool IsArrived()
		{
			if(Trans.X == targetX &&
			   Trans.Y == targetY &&
			   Trans.Z == targetZ)
			{
				return true;
			}
			else
			return false;
		}
	}
}
