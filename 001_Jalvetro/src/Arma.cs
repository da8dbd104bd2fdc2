/*
 * Holds a skeleton as a bone dictionary by name plus the name of the root bone. Bones are created
 * with no parent. setupReference then links each bone to the bone named in its ParentName, both
 * after loading a file and after copying another Arma. The copy constructor makes new Bone objects
 * and links them among themselves.
 */
using System;
using System.Collections.Generic;

namespace Jalvetro
{
	public class Arma
	{
		/// <summary>
		/// ParentName value that marks a bone as the root.
		/// </summary>
		public const string RootName = "-";
		public string Root;
		public Dictionary<string, Bone> Bones = new Dictionary<string,Bone>();

		// からっぽを作る
		public Arma() {}
		// コピー
		public Arma( Arma src )
		{
			Root = src.Root;
			foreach ( string key in src.Bones.Keys )
			{
				Bone b = src.Bones[key];
				Bone bb = new Bone( null ); // ここで、生成するとき、親はnullにしておき、setupReferenceで参照を再現するので気を付けて。
				Bones.Add( key, bb );
				bb.ParentName = b.ParentName;
				bb.Trans = b.Trans;
				bb.SetQuat( b.GetQuat() );
				bb.Scale = b.Scale;
			}
			// Links are made only after every bone exists, because a child may come before its
			// parent in the dictionary.
			setupReference();
		}

		public void LoadFromFile( string fullPath )
		{
			using ( TextStream ts = new TextStream( fullPath ) )
			{
				ts.GetNext(); // "[armadillo]"
				ts.GetNext(); // "bone_count:"
				int boneCount = int.Parse( ts.GetNext() );
				ts.GetNext(); // "[bone]"
				ts.GetNext(); // "name,parent,t(xyz),r(xyz)"
				// Each bone record is name, parent name, translation XYZ and rotation XYZ in
				// degrees; scale is not read and is set to 1.
				for ( int i = 0; i < boneCount; i++ )
				{
					string boneName = ts.GetNext();
					Bone bone = new Bone( null ); // ここで、生成するとき、親はnullにしておき、setupReferenceで参照を再現するので気を付けて。
					Bones.Add( boneName, bone );
					bone.ParentName = ts.GetNext();
					// If several bones name the root marker as parent, the last one read becomes
					// Root.
					if ( bone.ParentName == RootName ) Root = boneName;
					// t
					bone.Trans = new Vect3();
					bone.Trans.X = float.Parse( ts.GetNext() );
					bone.Trans.Y = float.Parse( ts.GetNext() );
					bone.Trans.Z = float.Parse( ts.GetNext() );
					// r
					float x = float.Parse( ts.GetNext() );
					float y = float.Parse( ts.GetNext() );
					float z = float.Parse( ts.GetNext() );
					Quate q = Quate.RotationZyx( (float)Math.PI * x / 180.0f, (float)Math.PI * y / 180.0f, (float)Math.PI * z / 180.0f );
					bone.SetQuat( q );
					// s
					bone.Scale.X = 1.0f;
					bone.Scale.Y = 1.0f;
					bone.Scale.Z = 1.0f;
				}
				ts.GetNext(); // "[armadillo_end]"
				setupReference();
			}
		}

		// Bone の参照を親子階層リストに登録する
		private void setupReference()
		{
			// 親の参照から親子関係を模倣する。
			foreach ( string childName in Bones.Keys )
			{
				string parentName = Bones[childName].ParentName;
				// A parent name that is not in the dictionary throws KeyNotFoundException;
				// AddChild also sets the child's parent link.
				if ( parentName != RootName ) Bones[parentName].AddChild( Bones[childName] );
			}

		}

	}

}
