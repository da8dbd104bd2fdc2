/*
 * Provides the experience a level needs before the next one.
 */
namespace Heal
{
	public class XP
	{
		/// <summary>
		/// Returns the amount for levels 0 to 39. Each value is about 10^(1+(level+1)/10), so the
		/// need grows tenfold every ten levels: 9 gives 100, 19 gives 1000, 29 gives 10000 and 39
		/// gives 100000.
		/// </summary>
		public static int GetXPToNextLevel(int level)
		{
			if (level==0) return 13;
			if (level==1) return 16;
			if (level==2) return 20;
			if (level==3) return 25;
			if (level==4) return 32;
			if (level==5) return 40;
			if (level==6) return 50;
			if (level==7) return 63;
			if (level==8) return 79;
			if (level==9) return 100;
			if (level==10) return 126;
			if (level==11) return 158;
			if (level==12) return 200;
			if (level==13) return 251;
			if (level==14) return 316;
			if (level==15) return 398;
			if (level==16) return 501;
			if (level==17) return 631;
			if (level==18) return 794;
			if (level==19) return 1000;
			if (level==20) return 1259;
			if (level==21) return 1585;
			if (level==22) return 1995;
			if (level==23) return 2512;
			if (level==24) return 3162;
			if (level==25) return 3981;
			if (level==26) return 5012;
			if (level==27) return 6310;
			if (level==28) return 7973;
			if (level==29) return 10000;
			if (level==30) return 12590;
			if (level==31) return 15850;
			if (level==32) return 19950;
			if (level==33) return 25120;
			if (level==34) return 31620;
			if (level==35) return 39810;
			if (level==36) return 50120;
			if (level==37) return 63100;
			if (level==38) return 79730;
			if (level==39) return 100000;

			// Any other level, negative or 40 and above, returns −1, which callers must check for
			// before using the result as an amount.
			return -1;
		}
	}
}
