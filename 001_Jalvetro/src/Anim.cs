/*
 * Keyframed bone animation: LoadFromFile reads a token stream into per-bone lists of translation,
 * rotation and scale keys. The Calc methods sample those lists at a given time by blending the two
 * keys around it. Rotations are turned from degrees into normalized quaternions at load, so
 * sampling only blends quaternions. The three dictionaries are filled together in one loop, so a
 * bone name found in one is found in all. The key search walks each list from the front, so it
 * relies on key times being in ascending order.
 */
using System;
using System.Collections.Generic;

namespace Jalvetro
{
	/// <summary>
	/// One translation key: its time and the bone offset at that time.
	/// </summary>
	public class AnimTrans 
	{
		public float Time;
		public float TransX, TransY, TransZ;
	}
	public class AnimRot
	{
		public float Time;
		public Quate Quat;
	}
	public class AnimScale
	{
		public float Time;
		public float ScaleX, ScaleY, ScaleZ;
	}


	/// <summary>
	/// Holds one clip, identified by ID, whose keys are grouped by bone name.
	/// </summary>
	public class Anim
	{
		private int ID;
		/// <summary>
		/// Clip length read from the file; Animator uses it to wrap or clamp playback time.
		/// </summary>
		private float timeEnd;
		/// <summary>
		/// Key lists by bone name; asking a Calc method for a name missing from the file throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string,List<AnimTrans>> transes = new Dictionary<string,List<AnimTrans>>();
		private Dictionary<string,List<AnimRot>> rots = new Dictionary<string,List<AnimRot>>();
		private Dictionary<string,List<AnimScale>> scales = new Dictionary<string,List<AnimScale>>();

		public Anim( int newID )
		{
			ID = newID;
		}

		public int GetID() {return ID;}
		public float GetTimeEnd() {return timeEnd;}

		/// <summary>
		/// Tokens are read in a fixed order and labels are skipped by bare GetNext calls, so the
		/// file layout must match token for token, or later Parse calls read the wrong field. A
		/// bone name repeated in the file makes Dictionary.Add throw.
		/// </summary>
		public void LoadFromFile( string fullPath )
		{
			using ( TextStream ts = new TextStream( fullPath ) )
			{
				ts.GetNext(); // "[anim:start]"
				ts.GetNext(); // "length:"
				ts.GetNext(); // "0.8"
				timeEnd = float.Parse( ts.GetNext() ); // "0.8" ←アニメの長さ[sec]
				ts.GetNext(); // "count:"
				int boneCount = int.Parse( ts.GetNext() ); // "3"
				ts.GetNext(); // "[bone]"
				ts.GetNext(); // "[name]"
				for ( int i = 0; i < boneCount; i++ )
				{
					ts.GetNext(); // "BoneName"
					string boneName = ts.GetNext(); // ←必ずこれを拾う
					// ボーンごとのリスト。
					List<AnimTrans> lAnimTrans = new List<AnimTrans>();
					List<AnimRot> lAnimRot = new List<AnimRot>();
					List<AnimScale> lAnimScale = new List<AnimScale>();
					// ディクショナリに登録。
					transes.Add( boneName, lAnimTrans );
					rots.Add( boneName, lAnimRot );
					scales.Add( boneName, lAnimScale );

					// Keys below go into list objects already registered in the dictionaries, so
					// nothing needs to be stored again after filling.
					ts.GetNext(); // "count:"
					int translateCount = int.Parse( ts.GetNext() ); // ←bone ごと
					ts.GetNext(); // "[translate]"
					ts.GetNext(); // "[time]"
					// Each translation key is four numbers: time, then X, Y, Z.
					for ( int j = 0; j < translateCount; j++ )
					{
						AnimTrans animTrans = new AnimTrans();
						animTrans.Time = float.Parse( ts.GetNext() );
						animTrans.TransX = float.Parse( ts.GetNext() );
						animTrans.TransY = float.Parse( ts.GetNext() );
						animTrans.TransZ = float.Parse( ts.GetNext() );
						// リストに入れる。
						lAnimTrans.Add( animTrans );
					}
					ts.GetNext(); // "[roration]"
					ts.GetNext(); // "[time]"
					// Unlike the translation block, the rotation and scale counts come after their
					// labels.
					int rotationCount = int.Parse( ts.GetNext() ); // ←bone ごと
					ts.GetNext(); // "[x]"
					ts.GetNext(); // "[y]"
					for ( int j = 0; j < rotationCount; j++ )
					{
						AnimRot animRot = new AnimRot();
						animRot.Time = float.Parse( ts.GetNext() );
						float x = float.Parse( ts.GetNext() );
						float y = float.Parse( ts.GetNext() );
						float z = float.Parse( ts.GetNext() );
						// The file stores degrees, converted here to radians for RotationZyx; each
						// key is stored normalized.
						Quate q = Quate.RotationZyx( (float)Math.PI * x / 180.0f, (float)Math.PI * y / 180.0f, (float)Math.PI * z / 180.0f );
						animRot.Quat = q.Normalize();
						// リストに入れる。
						lAnimRot.Add( animRot );
					}
					ts.GetNext(); // "[scale]"
					ts.GetNext(); // "[time]"
					int scalingCount = int.Parse( ts.GetNext() ); // ←bone ごと
					ts.GetNext(); // "[x]"
					ts.GetNext(); // "[y]"
					for ( int j = 0; j < scalingCount; j++ )
					{
						AnimScale animScale = new AnimScale();
						animScale.Time = float.Parse( ts.GetNext() );
						animScale.ScaleX = float.Parse( ts.GetNext() );
						animScale.ScaleY = float.Parse( ts.GetNext() );
						animScale.ScaleZ = float.Parse( ts.GetNext() );
						// リストに入れる。
						lAnimScale.Add( animScale );
					}
					ts.GetNext(); // "[bone]"
				}
				// ファイルの終わり。
				ts.GetNext(); // "[anim:end]"
			}

		}
		/// <summary>
		/// Finds the keys around time and blends them linearly. Example: keys at 0.0 (X=0) and 0.5
		/// (X=10), time 0.2: eIndex stops at 1, bIndex is 0, span 0.5, subTime 0.2, ratio 0.4, so X
		/// = 0*0.6 + 10*0.4 = 4. With one key, bIndex and eIndex are both 0, so that key comes back
		/// whatever the ratio. A time past the last key returns the last key.
		/// </summary>
		public void CalcTrans( out float dstX, out float dstY, out float dstZ, string boneName, float time )
		{
			List<AnimTrans> ll = transes[boneName];
			//
			int bIndex = 0;
			int eIndex = 0;
			float span = 1;
			float subTime = time - ll[bIndex].Time;
			//
			if ( ll.Count == 1 )
			{ // 要素が1つ。 
				// dst は初期化の値になる
			}
			else if ( ll[ll.Count-1].Time < time )
			{ // リストの末尾の時間より、引数に指定された時間the timeが大きい
				bIndex = ll.Count - 1;
				eIndex = ll.Count - 1;
				span = 1;
				subTime = 0;
			}
			else
			{
				while ( eIndex < ll.Count - 1 && ll[eIndex].Time <= time ) eIndex++; // リスト内の時間 ll[eIndex].Time が、the timeより、大きくなる添え字indexが見つかったら、抜ける。
				bIndex = eIndex - 1;
				// A time before the first key gives bIndex 0 and eIndex 0; span is then zero and
				// the first key is held.
				if ( bIndex < 0 ) bIndex = 0;
				span = ll[eIndex].Time - ll[bIndex].Time;
				subTime = time - ll[bIndex].Time;
			}
			// A zero span gives ratio 0, holding the bIndex key, instead of dividing by zero.
			float ratio = span > 0 ? subTime / span : 0;
			float subRatio = 1 - ratio;
			dstX = ll[bIndex].TransX * subRatio + ll[eIndex].TransX * ratio;
			dstY = ll[bIndex].TransY * subRatio + ll[eIndex].TransY * ratio;
			dstZ = ll[bIndex].TransZ * subRatio + ll[eIndex].TransZ * ratio;
		}

		/// <summary>
		/// Same key search as CalcTrans, but the two rotation keys are blended with Quate.Lerp at
		/// the computed ratio.
		/// </summary>
		public void CalcQuat( out Quate dst, string boneName, float time )
		{
			List<AnimRot> lr = rots[boneName];
			//
			int bIndex = 0;
			int eIndex = 0;
			float span = 1;
			float subTime = 0;
			//
			if ( lr.Count == 1 )
			{ // 要素が1つ。 
				// dst は初期化の値になる
			}
			else if ( lr[lr.Count-1].Time < time )
			{ // リストの末尾の時間より、引数に指定された時間the timeが大きい
				bIndex = lr.Count - 1;
				eIndex = lr.Count - 1;
				span = 1;
				subTime = 0;
			}
			else
			{
				while ( eIndex < lr.Count - 1 && lr[eIndex].Time <= time ) eIndex++; // リスト内の時間 ll[eIndex].Time が、the timeより、大きくなる添え字indexが見つかったら、抜ける。
				bIndex = eIndex - 1;
				if ( bIndex < 0 ) bIndex = 0;
				span = lr[eIndex].Time - lr[bIndex].Time;
				subTime = time - lr[bIndex].Time;
			}
			float ratio = span > 0 ? subTime / span : 0;
			float subRatio = 1 - ratio;
			dst = Quate.Lerp( lr[bIndex].Quat, lr[eIndex].Quat, ratio );
		}
		/// <summary>
		/// Same search and linear blend as CalcTrans, applied to the scale keys.
		/// </summary>
		public void CalcScale( out float dstX, out float dstY, out float dstZ, string boneName, float time )
		{
			List<AnimScale> ls = scales[boneName];
			//
			int bIndex = 0;
			int eIndex = 0;
			float span = 1;
			float subTime = time - ls[bIndex].Time;
			//
			if ( ls.Count == 1 )
			{ // 要素が1つ。 
				// dst は初期化の値になる
			}
			else if ( ls[ls.Count-1].Time < time )
			{ // リストの末尾の時間より、引数に指定された時間the timeが大きい
				bIndex = ls.Count - 1;
				eIndex = ls.Count - 1;
				span = 1;
				subTime = 0;
			}
			else
			{
				while ( eIndex < ls.Count - 1 && ls[eIndex].Time <= time ) eIndex++; // リスト内の時間 ll[eIndex].Time が、the timeより、大きくなる添え字indexが見つかったら、抜ける。
				bIndex = eIndex - 1;
				if ( bIndex < 0 ) bIndex = 0;
				span = ls[eIndex].Time - ls[bIndex].Time;
				subTime = time - ls[bIndex].Time;
			}
			float ratio = span > 0 ? subTime / span : 0;
			float subRatio = 1 - ratio;
			dstX = ls[bIndex].ScaleX * subRatio + ls[eIndex].ScaleX * ratio;
			dstY = ls[bIndex].ScaleY * subRatio + ls[eIndex].ScaleY * ratio;
			dstZ = ls[bIndex].ScaleZ * subRatio + ls[eIndex].ScaleZ * ratio;
		}
	}

}
