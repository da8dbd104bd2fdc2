/*
 * Keeps the persistent profile in static fields and reads and writes it as Profile.txt in the user
 * folder. The profile holds an upgrade level per Permanent value, PermanentPoint, three best
 * scores and LastMode. HoldingsToString writes tab-separated tag/value pairs ending in a checksum.
 * LoadFromFile splits the file into tokens, and Parse walks them in the same fixed order and
 * recomputes the sum. Any exception or a sum mismatch falls back to InitializeForNewGame, so a
 * missing or altered file leaves a zeroed profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalvetro;
using Sce.PlayStation.Core.Environment;
using System.IO;

namespace Heal
{
	public class Holdings
	{
		/// <summary>
		/// Upgrade level per Permanent. It stays empty until InitializeForNewGame adds a zero for
		/// every enum value, and GetUpgraded and HoldingsToString index it directly, so a missing
		/// key throws.
		/// </summary>
		public static Dictionary<Permanent, int> Upgaraded = new Dictionary<Permanent, int>();
		public static int PermanentPoint;
		public static int BestScore = 0;
		public static int BestScore2 = 0;
		public static int BestScore3 = 0;
		public static int LastMode = 0;
		
		
		public static bool FileExists()
		{
			if( File.Exists( GetFileFullPath() ) ) return true;
			return false;
		}
		public static string GetFileFullPath()
		{
			return Path.Combine( UserFolder.GetFullPath(), "Profile.txt" );
		}
		
		
		public static void InitializeForNewGame()
		{
			PermanentPoint = 0;
			Upgaraded.Clear();
			BestScore = 0;
			BestScore2 = 0;
			BestScore3 = 0;
			LastMode = 0;
			foreach( Permanent permanent in Enum.GetValues( typeof( Permanent ) ) )
			{
				Holdings.Upgaraded.Add( permanent, 0 );
			}
		}
		public static int GetUpgraded( Permanent permanent )
		{
			// When LastMode is 1, every upgrade reads as level 0; the stored levels themselves are
			// left untouched.
			if( LastMode == 1 ) return 0;
			return Upgaraded[permanent];
		}
		
		
		public static void SaveToFile()
		{
			using( StreamWriter wr = new StreamWriter( GetFileFullPath() ) )
			{
				wr.Write( HoldingsToString() );
			}
		}
		public static string HoldingsToString()
		{
			// total is a plain sum of every number written. With PermanentPoint 50, three upgrades
			// at 1, 2 and 0, and all scores and LastMode 0, the sum is 100 + 50 + 3 + 3 = 156.
			int total = 0;
			StringBuilder src = new StringBuilder();
			src.Capacity = 1000;
			
			src.Append( "@Version\t" );
			src.Append( 100 + "\n" );
			total += 100;
			
			src.Append( "@PermanentPoint\t" );
			src.Append( PermanentPoint + "\n" );
			total += PermanentPoint;
			
			
			src.Append( "@Permanent\t" );
			int count = 0;
			
			foreach( Permanent i in Enum.GetValues( typeof( Permanent ) ) )
			{
				count++;
			}
			src.Append( count + "\t" );
			total += count;
			
			foreach( Permanent i in Enum.GetValues( typeof( Permanent ) ) )
			{
				src.Append( i + "\t" );
				src.Append( Upgaraded[i] + "\n" );
				total += Upgaraded[i];
			}
			
			
			src.Append( "@BestScore\t" );
			src.Append( BestScore + "\n" );
			total += BestScore;
			
			src.Append( "@BestScore2\t" );
			src.Append( BestScore2 + "\n" );
			total += BestScore2;
			
			src.Append( "@BestScore3\t" );
			src.Append( BestScore3 + "\n" );
			total += BestScore3;
			
			src.Append( "@LastMode\t" );
			src.Append( LastMode + "\n" );
			total += LastMode;
			
			src.Append( "@Total\t" );
			src.Append( total + "\t" );
			
			return src.ToString();
		}
		
		
		
		public static void LoadFromFile()
		{
			try
			{
				using( StreamReader rd = new StreamReader( GetFileFullPath() ) )
				{
					string src = rd.ReadToEnd();
					char[] separator = { '\t','\n','\r' };
					string[] res = src.Split( separator, StringSplitOptions.RemoveEmptyEntries );
					
					int index = 0;
					Parse( ref index, res );
				}
			}
			catch
			{
				InitializeForNewGame();
			}
		}
		
		public static void Parse( ref int index, string[] src )
		{
			try
			{
				int total = 0;
				int int1;
				int int2;
				Permanent perm;
				
				// Mandatory tags are skipped by position without reading their text, so the token
				// order must match HoldingsToString exactly.
				index++;// @Version
				total += int1 = int.Parse( src[index++] );
				
				index++;// @PermanentPoint
				PermanentPoint = int.Parse( src[index++] );
				total += PermanentPoint;
				
				index++;// @Permanent
				total += int1 = int.Parse( src[index++] );
				for( int i = 0; i < int1; i++ )
				{
					perm = (Permanent)Enum.Parse( typeof( Permanent ), src[index++] );
					// Levels are set through the indexer, so upgrades not listed in the file keep
					// their in-memory values. An enum name Enum.Parse cannot match throws and
					// resets the profile.
					Upgaraded[perm] = int.Parse( src[index++] );
					total += Upgaraded[perm];
				}
				
				
				index++;// @BestScore
				BestScore = int.Parse( src[index++] );
				total += BestScore;
				
				// The last three sections are optional. Each is read only when its tag is the next
				// token; otherwise the field keeps its current value and stays out of the sum.
				if( src[index] == "@BestScore2" )
				{
					index++;// @BestScore2
					BestScore2 = int.Parse( src[index++] );
					total += BestScore2;
				}
				
				if( src[index] == "@BestScore3" )
				{
					index++;// @BestScore3
					BestScore3 = int.Parse( src[index++] );
					total += BestScore3;
				}
				
				if( src[index] == "@LastMode" )
				{
					index++;// @LastMode
					LastMode = int.Parse( src[index++] );
					total += LastMode;
				}
				
				index++;// @Total
				int2 = int.Parse( src[index++] );
				// A mismatch discards every value just assigned. The version number is checked
				// only through this sum.
				if( total != int2 )
				{
					InitializeForNewGame();
				}
			}
			catch
			{
				InitializeForNewGame();
			}
		}
	}
}
