/*
 * Plays one Anim on one Arma. The Set methods choose the clip and the playback time, and AddTime
 * moves that time forward, wrapping it or holding it at the end. updatePose samples the clip for
 * every bone and writes translation, rotation and scale into the bones. AddTime does not touch the
 * bones, so it is paired with UpdatePose. A queued next clip takes over when time passes the end
 * of the current one.
 */
namespace Jalvetro
{
	public class Animator
	{
		private float time;
		private bool loop;

		private Anim animRef;
		private Anim nextAnimRef;
		private Arma armaRef;

		public Animator( Arma newArma )
		{
			armaRef = newArma;
		}

		// 引数のアニメーションを設定する。（ループで再生される）
		public void SetAnim( Anim newAnimRef, bool newLoop )
		{
			if ( armaRef == null ) return;
			// Asking again for the looping clip already playing is ignored so its time is not
			// reset; a non-looping request always restarts.
			if ( newLoop && animRef != null )
			{
				if ( animRef.GetID() == newAnimRef.GetID() ) return; // 現在と同じなら、やめる
			}
			animRef = newAnimRef;
			time = 0; // 現在のアニメの再生時間のリセット
			loop = newLoop;
			nextAnimRef = null;
			updatePose();
		}
		// 次のアニメを設定する。loopの状態が後から切り替えられる
		public void SetNextAnim( Anim newAnimRef, bool newLoop )
		{
			if ( armaRef == null ) return;
			if ( newLoop && nextAnimRef != null )
			{
				if ( nextAnimRef.GetID() == newAnimRef.GetID() ) return; // 現在と同じなら、やめる
			}
			// There is one loop flag, so this also changes how the clip now playing ends.
			nextAnimRef = newAnimRef;
			loop = newLoop;
		}
		// 引数のアニメを任意のタイミングから再生させる
		public void SetAnimWithRatio( Anim newAnimRef, bool newLoop, float ratio )
		{
			if ( armaRef == null ) return;
			if ( newLoop && animRef != null )
			{
				if ( animRef.GetID() == newAnimRef.GetID() ) return; // 現在と同じなら、やめる
			}
			animRef = newAnimRef;
			// E.g. ratio 0.5 on a 0.8 s clip starts at 0.4 s; unlike SetAnim, any queued next clip
			// is kept.
			time = animRef.GetTimeEnd() * ratio;
			loop = newLoop;
			updatePose();
		}
		// 引数時間で、アニメーションの時間[sec]を進める。
		// subTime倍速再生することもできる
		public void AddTime( float subTime )
		{
			if ( armaRef  == null ) return;
			if ( animRef == null ) return;
			time += subTime;
			// The overrun carries into the next clip: with end 0.8 and time 0.9, the next clip
			// starts at 0.1. Only one clip length is subtracted per call.
			if ( time > animRef.GetTimeEnd() )
			{
				if ( nextAnimRef != null )
				{
					time -= animRef.GetTimeEnd();
					animRef = nextAnimRef;
					nextAnimRef = null;
				} else {
					if ( loop ) time -= animRef.GetTimeEnd(); // もし、loop指定なら、再生アニメはループする。
					else time = animRef.GetTimeEnd(); // 指定されていなければ、再生アニメは最後で止まる。
				}
			}
		}
		public void UpdatePose()
		{
			updatePose();
		}
		public void SetTime( float newTime )
		{
			if ( armaRef  == null ) return;
			time = newTime;
			updatePose();
		}
		public void SetTimeRatio( float ratio )
		{
			if ( armaRef  == null ) return;
			if ( animRef == null ) return;
			time = animRef.GetTimeEnd() * ratio;
			updatePose();
		}

		// アニメーションを時間を指定して、ポーズを計算する
		private void updatePose()
		{
			if ( armaRef  == null ) return;
			if ( animRef == null ) return;
			// Each bone of the armature is looked up by name in the clip, so the clip needs key
			// lists for every bone.
			foreach ( string key in armaRef.Bones.Keys )
			{
				animRef.CalcTrans( out armaRef.Bones[key].Trans.X, out armaRef.Bones[key].Trans.Y, out armaRef.Bones[key].Trans.Z, key, time );
				Quate q;
				animRef.CalcQuat( out q, key, time );
				armaRef.Bones[key].SetQuat( q );
				animRef.CalcScale( out armaRef.Bones[key].Scale.X, out armaRef.Bones[key].Scale.Y, out armaRef.Bones[key].Scale.Z, key, time );
			}
		}
	}

}
