/*
 * Keeps a 6-by-4 grid of ranks and files holding one encounter's enemies and floor items, and
 * fills it either from the current tier's definition or from two given enemy types. An occupant
 * larger than one cell is stored only at its lowest rank and file, and getRef finds whatever
 * covers a cell by looking back from it. UpdatePost removes finished occupants and moves the rest
 * one rank toward rank 0. ActAttack, CaptureItem and MakeNextAttack act only on occupants that are
 * on their post. RankToZ and FileToX turn grid cells into world coordinates.
 */
using System;

namespace Heal
{
	public class RankFile
	{
		/// <summary>
		/// Added to every Z position computed by RankToZ.
		/// </summary>
		public float PosZ = 0f;

		public static int RankCount = 6;
		public static int FileCount = 4;

		/// <summary>
		/// Only the anchor cell holds a reference, and the other cells an occupant covers stay
		/// null. Use getRef or IsAreaEmpty to test whether a cell is occupied.
		/// </summary>
		IHasPost[,] enemies;

		World worldRef;


		public RankFile( World newWorldRef )
		{
			enemies = new IHasPost[ RankCount, FileCount ];

			worldRef = newWorldRef;
		}


		public void AddRef( int rank, int file, IHasPost newRef )
		{
			enemies[ rank, file ] = newRef;
		}


		public void RemoveRef( int rank, int file )
		{
			enemies[ rank, file ] = null;
		}


		/// <summary>
		/// Bosses are placed first, then floor items unless this is the last tier, and only then do
		/// ordinary enemies fill the remaining null cells. def.Enemies is indexed by the position
		/// in def.SpawnRatio, so the two lists must line up.
		/// </summary>
		public void GenerateByTierDef()
		{
			int tier = worldRef.Tier;

			TierDef def = TierDB.Defs[ tier ];

			for ( int i = 0; i < def.Boss.Count; i++ ) addBoss( def.Boss[i], EnemyDB.Params[ def.Boss[i] ].Level );

			if ( def.LastTier == false ) generateItem();

			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					// A null here only means no occupant is anchored at this cell. A cell covered
					// by a larger enemy still passes, and AddEnemy's area check rejects it.
					if ( enemies[ r, f ] == null )
					{
						// Enemy types are tried in list order, and the first successful roll that
						// fits takes the cell. Later types only get a chance when earlier ones fail.
						for ( int i = 0; i < def.SpawnRatio.Count; i++ )
						{
							if ( tryGenerateEnemy( r, f, def.Enemies[i], EnemyDB.Params[ def.Enemies[i] ].Level, def.SpawnRatio[i] ) )
							{
								break;
							}
						}
					}

				}
			}
		}


		/// <summary>
		/// Each empty cell rolls type A at 20% first, then type B at 80% if A failed or didn't fit.
		/// For one-cell types that gives A 0.2, B 0.8*0.8 = 0.64, and an empty cell 0.16.
		/// </summary>
		public void GenerateForInfinite( EnemyType eTypeA, int levelA, EnemyType eTypeB, int levelB )
		{
			generateItem();

			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					if ( enemies[ r, f ] == null ) tryGenerateEnemy( r, f, eTypeA, levelA, 0.2f );

					if ( enemies[ r, f ] == null ) tryGenerateEnemy( r, f, eTypeB, levelB, 0.8f );
				}
			}
		}


		/// <summary>
		/// Returns false both on a failed roll and when the enemy doesn't fit.
		/// </summary>
		bool tryGenerateEnemy( int r, int f, EnemyType eType, int level, float ratio )
		{
			if ( Jalvetro.Random.GetBool( ratio ) )
			{
				return AddEnemy( eType, level, r, f );
			}
			else return false;
		}


		/// <summary>
		/// Each item gets one random cell. If that cell is covered the item is skipped, not
		/// retried. A placed item is added both to the world's solids and to the grid, so later
		/// enemy spawns treat its cell as taken.
		/// </summary>
		void generateItem()
		{
			int i = 0;
			int f,r;
			ItemOnFloor floor;

			while ( i < 1 )
			{
				f = Jalvetro.Random.GetInt( 0, FileCount-1 );

				// The lower bound of 2 keeps the Orb off ranks 0 and 1.
				r = Jalvetro.Random.GetInt( 2, RankCount-1 );

				if ( getRef(r,f) != null )
				{
				}
				else
				{
					floor = new ItemOnFloor( worldRef.ObjRoot, worldRef, ItemType.Orb, FileToX(f,1), 0f, RankToZ(r,1), r, f, FileToX(f,1), RankToZ(r,1) );
					worldRef.Solids.Add( floor );
					enemies[r,f] = floor;
				}

				i++;
			}

			i = 0;

			while ( i < 1 )
			{
				f = Jalvetro.Random.GetInt( 0, FileCount-1 );

				r = Jalvetro.Random.GetInt( 1, RankCount-1 );

				// A taken cell is retried one rank nearer to 0. Since r starts at 1 or more, r-1
				// never leaves the grid.
				if ( getRef(r,f) != null ) r--;

				if ( getRef(r,f) != null )
				{
				}
				else
				{
					floor = new ItemOnFloor( worldRef.ObjRoot, worldRef, ItemType.Torch, FileToX(f,1), 0f, RankToZ(r,1), r, f, FileToX(f,1), RankToZ(r,1) );
					worldRef.Solids.Add( floor );
					enemies[r,f] = floor;
				}

				i++;
			}


			i = 0;

			while ( i < 0 )
			{
				f = Jalvetro.Random.GetInt( 0, FileCount-1 );

				r = Jalvetro.Random.GetInt( 1, RankCount-1 );

				if ( getRef(r,f) != null ) r--;

				if ( getRef(r,f) != null )
				{
				}
				else
				{
					floor = new ItemOnFloor( worldRef.ObjRoot, worldRef, ItemType.Bandage, FileToX(f,1), 0f, RankToZ(r,1), r, f, FileToX(f,1), RankToZ(r,1) );
					worldRef.Solids.Add( floor );
					enemies[r,f] = floor;
				}

				i++;
			}

			i = 0;

			while ( i < 1 )
			{
				f = Jalvetro.Random.GetInt( 0, FileCount-1 );

				r = Jalvetro.Random.GetInt( 1, RankCount-1 );

				if ( getRef(r,f) != null )
				{
				}
				else
				{
					ItemType it = ItemType.HealthPotionS;

					// Draws one of 16 values. Materials take 10 of them: Wood 3, Cloth 3, Metal 2,
					// Oil 2. Each consumable, including the default small health potion, takes
					// one.
					int rr = Jalvetro.Random.GetInt( 0, 15 );

					if ( rr == 0 ) it = ItemType.Torch;
					if ( rr == 1 ) it = ItemType.Bandage;
					if ( rr == 2 ) it = ItemType.CurePotion;
					if ( rr == 3 ) it = ItemType.HealthPotionL;
					if ( rr == 4 ) it = ItemType.ManaPotionL;

					if ( rr == 5 ) it = ItemType.Wood;
					if ( rr == 6 ) it = ItemType.Wood;
					if ( rr == 7 ) it = ItemType.Wood;
					if ( rr == 8 ) it = ItemType.Cloth;
					if ( rr == 9 ) it = ItemType.Cloth;
					if ( rr == 10 ) it = ItemType.Cloth;
					if ( rr == 11 ) it = ItemType.Metal;
					if ( rr == 12 ) it = ItemType.Metal;
					if ( rr == 13 ) it = ItemType.Oil;
					if ( rr == 14 ) it = ItemType.Oil;

					// Torch3 only comes from the Torch draw, with a 20% chance, so 1 in 80
					// overall.
					if ( rr == 0 && Jalvetro.Random.GetBool( 0.2f ) ) it = ItemType.Torch3;

					floor = new ItemOnFloor( worldRef.ObjRoot, worldRef, it, FileToX(f,1), 0f, RankToZ(r,1), r, f, FileToX(f,1), RankToZ(r,1) );
					worldRef.Solids.Add( floor );
					enemies[r,f] = floor;
				}

				i++;
			}
		}


		/// <summary>
		/// Tries up to 100 random anchor cells. If none fits the boss, nothing is placed and
		/// nothing is reported.
		/// </summary>
		public void addBoss( EnemyType eType, int level )
		{
			for ( int i = 0; i < 100; i++ )
			{
				int r = Jalvetro.Random.GetInt( 0, RankCount-1 );

				int f = Jalvetro.Random.GetInt( 0, FileCount-1 );

				if ( enemies[r,f] == null )
				{
					bool b = AddEnemy( eType, level, r, f );
					if ( b ) return;
				}
			}
		}


		/// <summary>
		/// The whole SizeW by SizeD footprint must be free first. A type with no matching branch
		/// leaves e null and returns false without touching the grid.
		/// </summary>
		public bool AddEnemy( EnemyType eType, int level, int r, int f )
		{
			int sw = EnemyDB.Params[eType].SizeW;
			int sd = EnemyDB.Params[eType].SizeD;

			if ( IsAreaEmpty( r, f, sw, sd ) )
			{
				Enemy e = null;

				if ( eType == EnemyType.GreenSlime ) e = new Slime( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Goblin ) e = new Goblin( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Imp ) e = new Imp( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.RedSlime ) e = new RedSlime( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Merfolk ) e = new Merfolk( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.JackOLantern ) e = new JackOLantern( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.WillOWisp ) e = new WillOWisp( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Ghost ) e = new Ghost( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.BlueSlime ) e = new BlueSlime( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Golem ) e = new Golem( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.YellowSlime ) e = new YellowSlime( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Skeleton ) e = new Skeleton( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Gryphon ) e = new Gryphon( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Dragon ) e = new Dragon( worldRef.ObjRoot, worldRef, level, r, f );

				if ( eType == EnemyType.Orc ) e = new Orc( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Zombie ) e = new Zombie( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Cockatrice ) e = new Cockatrice( worldRef.ObjRoot, worldRef, level, r, f );

				if ( eType == EnemyType.Mandragora ) e = new Mandragora( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Troll ) e = new Troll( worldRef.ObjRoot, worldRef, level, r, f );
				if ( eType == EnemyType.Salamander ) e = new Salamander( worldRef.ObjRoot, worldRef, level, r, f );


				if ( e != null )
				{
					worldRef.Creatures.Add( e );
					enemies[r,f] = e;
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Checks up to two ranks and two files back for an anchor whose size reaches this cell.
		/// For example, a 2x2 enemy anchored at [1,1] is found from [2,2] with r=1 and f=1, since 2
		/// &gt; 1 on both axes. Only footprints up to three cells deep or wide are detected.
		/// </summary>
		IHasPost getRef( int rank, int file )
		{
			for ( int r = 0; r < 3; r++ )
			{
				for ( int f = 0; f < 3; f++ )
				{
					int rr = rank - r;
					int ff = file - f;

					if ( rr >= 0 && rr <= RankCount-1 && ff >= 0 && ff <= FileCount-1 && enemies[rr,ff] != null && enemies[rr,ff].GetSizeD() > r && enemies[rr,ff].GetSizeW() > f ) return enemies[rr,ff];
				}
			}

			return null;
		}
		

		/// <summary>
		/// Runs in three passes: drop occupants whose CheckRemove is true, then move occupants
		/// forward, then set every post again. Ranks are scanned from 0 upward, and a mover lands
		/// in a rank already scanned, so it advances at most one rank per call. A gap it leaves can
		/// still be filled by the occupant behind it in the same pass.
		/// </summary>
		public void UpdatePost()
		{
			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					if ( enemies[r,f] != null )
					{
						if ( enemies[r,f].CheckRemove() )
						{
							enemies[r,f] = null;
						}
					}
				}
			}



			for ( int r = 0; r < RankCount; r++ )
			{
				if ( r <= 0 )
				{
				}
				else
				{
					for ( int f  = 0; f < FileCount; f++ )
					{
						if ( enemies[r,f] != null )
						{
							bool movable = true;

							// The whole width must be free in the rank ahead. The occupant's own
							// deeper cells never block it, since its anchor lies behind r-1.
							for ( int w = 0; w < enemies[r,f].GetSizeW(); w++ )
							{
								if ( getRef( r-1, f + w ) != null )
								{
									movable = false;
								}
							}

							if ( movable )
							{
								// Only the anchor reference moves, because the covered cells were
								// never stored.
								enemies[r-1,f] = enemies[r,f];
								(enemies[r-1,f] as IHasPost).SetPost( r-1, f );
								enemies[r,f] = null;
							}
						}
					}	
				}
			}

			// Also sets the post of occupants that did not move, to their current cell.
			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					if ( enemies[r,f] != null )
					{
						(enemies[r,f] as IHasPost).SetPost( r, f );
					}
				}
			}
		}


		/// <summary>
		/// Only the anchor cell acts, so passing a covered but non-anchor cell does nothing.
		/// </summary>
		public void ActAttack( int rank, int file )
		{
			if ( enemies[rank,file] != null )
			{
				if ( (enemies[rank,file] as IHasPost).IsOnPost() ) enemies[rank,file].ActOnPost();
			}
		}


		public void CaptureItem()
		{
			for ( int f = 0; f < FileCount; f++ )
			{
				if ( enemies[0,f] != null )
				{
					if ( (enemies[0,f] as IHasPost).IsOnPost() ) (enemies[0,f] as IHasPost).ActOnPost1stRank();
				}
			}
		}


		public void MakeNextAttack()
		{
			for ( int f = 0; f < FileCount; f++ )
			{
				if ( enemies[0,f] != null )
				{
					if ( (enemies[0,f] as IHasPost).IsOnPost() ) (enemies[0,f] as IHasPost).MakeNextAttack();
				}
			}
		}


		/// <summary>
		/// Widest occupant anchored in rank 0, never less than 1. For example, a 2-wide enemy at
		/// [0,1] gives 2.
		/// </summary>
		public int GetSizeOn1stRank()
		{
			int w = 1;

			for ( int f = 0; f < FileCount; f++ )
			{
				if( enemies[0,f] != null )
				{
					if ( (enemies[0,f] as IHasPost).GetSizeW() > w ) w = (enemies[0,f] as IHasPost).GetSizeW();
				}
			}

			return w;
		}


		public void SetToPos()
		{
			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					if ( enemies[r,f] != null )
					{
						(enemies[r,f] as IHasPost).MoveToPost();
					}
				}
			}
		}


		/// <summary>
		/// Only anchors in this rank are banished. Occupants anchored in an earlier rank that reach
		/// into it are left alone.
		/// </summary>
		public void Banish( int rank )
		{
			for ( int f = 0; f < FileCount; f++ )
			{
				if ( enemies[rank,f] != null )
				{
					(enemies[rank,f] as IHasPost).Banish();
				}
			}
			
		}


		/// <summary>
		/// Cells outside the grid count as not empty. A 2-wide enemy at file 3 fails because 3+1
		/// &gt; 3.
		/// </summary>
		public bool IsAreaEmpty( int rank, int file, int width, int depth )
		{
			for ( int d = 0; d < depth; d++ )
			{
				if ( rank + d < 0 || rank + d > RankCount-1 ) return false;

				for ( int w = 0; w < width; w++ )
				{
					if ( file + w < 0 || file + w > FileCount-1 ) return false;

					if ( getRef( rank + d, file + w ) != null ) return false;
				}	
			}

			return true;
		}


		/// <summary>
		/// Covered cells other than anchors are always null, so checking the stored cells is
		/// enough.
		/// </summary>
		public bool IsClear()
		{
			for ( int r = 0; r < RankCount; r++ )
			{
				for ( int f = 0; f < FileCount; f++ )
				{
					if ( enemies[r,f] != null ) return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Each rank is one unit further into -Z from PosZ-2, and extra depth shifts the position
		/// to centre the footprint. Rank 1 with depth 2 and PosZ 0 gives -1-2-0.5 = -3.5.
		/// </summary>
		public float RankToZ( int rank, int sizeD )
		{
			return -1f * rank - 2f + PosZ - 0.5f * (sizeD - 1);
		}


		/// <summary>
		/// Width-1 files 0 to 3 map to -1.5 through 1.5. A 2-wide occupant at file 2 gives
		/// 2-1.5+0.5 = 1.0, midway between its two files.
		/// </summary>
		public float FileToX( int file, int sizeW )
		{
			return  1f * file - 1.5f + 0.5f * (sizeW - 1);
		}


	}
}
