/*
 * Maps each junk type to the texture-atlas position of its icon, which CraftView uses to draw
 * recipe ingredients.
 */
namespace Heal
{
	// ゴミアイテムの静的クラス
	// ものづくりで使うのでDataのジャンク側にも同じのがあるという
	// もっとも向こうはIDしかもってないけど
	public class Junk
	{
		public Junk ()
		{
		}
		
		// UVの計算
		public static float GetIconMapU(JunkType junk)
		{
			if(junk == JunkType.Mushroom) return 456.0f;// 228*2
			else if(junk == JunkType.Wood) return 456.0f;// 228*2
			else return 392.0f;
		}
		public static float GetIconMapV(JunkType junk)
		{
			// Types not listed here, together with U's fallback, get the same (392, 8) cell as
			// Oil.
			if(junk == JunkType.Oil) return 008.0f;
			else if(junk == JunkType.Metal) return 072.0f;
			else if(junk == JunkType.Cloth) return 136.0f;
			else if(junk == JunkType.Leaf) return 200.0f;
			else if(junk == JunkType.Mushroom) return 008.0f;
			else if(junk == JunkType.Wood) return 072.0f;
			else return 008.0f;
		}
	}
}
