/*
 * Draws text as Spriter quads from a font texture whose layout a character file describes.
 * Initialize walks that file to give each character a cell and a drawn area in texture pixels, and
 * sets the UV scale to 1/texSize; AddChar, AddLine and AddText then place characters with
 * alignment, treating those HalfChar.isHalf accepts as half width. Initialize must run before any
 * Add call, or no character is known and nothing is drawn.
 */
using System;
using System.Collections.Generic;
using Jalvetro;


namespace Jalvetro{

	public class Writer : Spriter {
		private Dictionary<char, CharDef> charDefs = new Dictionary<char, CharDef>();

		/// <summary>
		/// Each character is one quad, so capacity is 4 vertices and 6 indices per character; 100
		/// characters give 400 and 600.
		/// </summary>
		public Writer(int newMaxCharCount) :
			base(newMaxCharCount*4,newMaxCharCount*6){
		}
		
		public void Initialize(string charDefFullPath, float texSize, 
		                       float intervalU, float intervalV, 
		                       float offsetU, float offsetV,
		                       float width, float height,
		                       float drawOffsetU, float drawOffsetV,
		                       float drawWidth, float drawHeight,
		                       float halfIntervalU, float halfIntervalV, 
		                       float halfOffsetU, float halfOffsetV,
		                       float halfWidth, float halfHeight,
		                       float halfDrawOffsetU, float halfDrawOffsetV,
		                       float halfDrawWidth, float halfDrawHeight) {
			string charDefStr;
			using (System.IO.StreamReader sr = new System.IO.StreamReader(charDefFullPath, System.Text.Encoding.GetEncoding("utf-8"))) {
				charDefStr = sr.ReadToEnd();
			}
			float zeroU = 0.0f;
			float zeroV = 0.0f;
			float currentHalfIntervalV = halfIntervalV;
			// Characters are listed in texture order; each advances zeroU by its interval.
			// Example: intervalU 32, halfIntervalU 16, a full then a half character sit at 0 and
			// 32, the next at 48.
			foreach (char c in charDefStr) {
				if (c=='\r') continue;
				if (c=='\t') continue;
				if (c =='\n') {
					// A row advances by halfIntervalV unless it held a full-width character, which
					// switches it to intervalV.
					zeroV += currentHalfIntervalV;
					zeroU = 0.0f;
					currentHalfIntervalV = halfIntervalV;
					continue;
				}
				if (HalfChar.isHalf(c)) {
					charDefs.Add(c, new CharDef(
						zeroU+halfOffsetU, zeroV+halfOffsetV, halfWidth, halfHeight, 
						zeroU+halfDrawOffsetU, zeroV+halfDrawOffsetV, halfDrawWidth, halfDrawHeight));
					zeroU += halfIntervalU;
				}else {
					charDefs.Add(c, new CharDef(
						zeroU+offsetU, zeroV+offsetV, width, height, 
						zeroU+drawOffsetU, zeroV+drawOffsetV, drawWidth, drawHeight));
					zeroU += intervalU;
					currentHalfIntervalV = intervalV;
				}
			}
			
			SetUVTransForm(1.0f/texSize,0.0f,1.0f/texSize,0.0f);
		}
		
		public void AddChar(char ch, float x0, float y0, float z0, float width, float height, 
		                    AlignH alignH, AlignV alignV, bool italic,
		                    float newR, float newG, float newB, float newA) {
			float info0X = x0;
			float info0Y = y0;
			
			if (alignH == AlignH.Right) info0X -= width;
			if (alignH == AlignH.Center) info0X -= width*0.5f;
			
			if (alignV == AlignV.Bottom) info0Y -= height;
			if (alignV == AlignV.Center) info0Y -= height*0.5f;
			
			// Alignment is applied to the cell box before the draw box is placed in it; characters
			// without a definition add nothing.
			if (!charDefs.ContainsKey(ch)) return;
			if (!italic) {
				// Example: cell U 0 width 32 and draw U 4 width 24 give posOffsetX 0.125 and
				// sizeScaleX 0.75, so a 16-wide character is drawn 2 in and 12 wide.
				this.AddRect(
					info0X + charDefs[ch].posOffsetX*width, info0Y + charDefs[ch].posOffsetY*height, z0, 
					charDefs[ch].sizeScaleX*width, charDefs[ch].sizeScaleY*height, 
					charDefs[ch].DrawU, charDefs[ch].DrawV, charDefs[ch].DrawW, charDefs[ch].DrawH,
					newR,newG,newB,newA);
			}else {
				// The two corners at y0b shift right by 30% of the width while those at y0b+h
				// stay, slanting the glyph.
				float italicSpace = width*0.3f;
				
				float u0 = charDefs[ch].DrawU;
				float v0 = charDefs[ch].DrawV;
				float u1 = charDefs[ch].DrawU + charDefs[ch].DrawW;
				float v1 = charDefs[ch].DrawV + charDefs[ch].DrawH;

				float x0b = info0X + charDefs[ch].posOffsetX*width;
				float y0b = info0Y + charDefs[ch].posOffsetY*height;
				float w = charDefs[ch].sizeScaleX*width;
				float h = charDefs[ch].sizeScaleY*height;
				
				this.AddQuad(x0b + italicSpace,     y0b,     z0,
				             x0b + italicSpace + w, y0b,     z0,
				             x0b + w,               y0b + h, z0,
				             x0b,                   y0b + h, z0,
				             u0, v0, u1, v0,  u1, v1, u0, v1,
				             newR, newG, newB, newA);
			}
		}
		
		public void AddLine(string line, float x0, float y0, float z0, 
		                    float chWidth, float chHeight, float intervalX,
		                    AlignH alignH = AlignH.Left, AlignV alignV = AlignV.Top, bool italic = false,
		                    float newR = 1.0f, float newG = 1.0f, float newB = 1.0f, float newA = 1.0f) {
			float infoX = x0;
			float infoY = y0;
			
			// Horizontal alignment uses the whole line's width, then each character is placed
			// left-aligned from the running x.
			if (alignH == AlignH.Right) infoX -= CalcLineWidth(line, chWidth, intervalX);
			if (alignH == AlignH.Center) infoX -= CalcLineWidth(line, chWidth, intervalX)*0.5f;

			foreach(char c in line){
				// Newlines add nothing and do not advance.
				if (c =='\n') continue;
				if (HalfChar.isHalf(c)) {
					this.AddChar(c, infoX, infoY, z0, chWidth*0.5f, chHeight, 
						AlignH.Left, alignV, italic,
						newR, newG, newB, newA);
					infoX += intervalX*0.5f;
				}else {
					this.AddChar(c, infoX, infoY, z0, chWidth, chHeight, 
						AlignH.Left, alignV, italic,
						newR, newG, newB, newA);
					infoX += intervalX;
				}
			}
		}
		
		/// <summary>
		/// Sums the advance of every character but the last, then adds the last one's width.
		/// Example: two full-width characters, chWidth 20, intervalX 24 give 44; an empty line
		/// gives 0.
		/// </summary>
		public static float CalcLineWidth(string line, float chWidth, float intervalX) {
			float re = 0.0f;
			
			if (line.Length <= 0) return 0.0f;
			for (int i=0; i<line.Length-1; i++) {
				if (HalfChar.isHalf(line[i]))
					re += intervalX*0.5f;
				else
					re += intervalX;
			}
			if (HalfChar.isHalf(line[line.Length-1]))
				re += chWidth*0.5f;
			else
				re += chWidth;
			
			return re;
		}
		
		public void AddText(string text, float x0, float y0, float z0, 
		                    float chWidth, float chHeight, 
		                    float intervalX, float intervalY, 
		                    AlignH alignH, AlignV alignV) {

			string[] lines = text.Split('\n');
			float infoY = y0;
			
			float totalHeight = 0.0f;
			// Example: 3 lines, intervalY 30, chHeight 24 give 84, and Center moves the start up
			// 42.
			for (int i=0; i<lines.Length-1; i++) totalHeight += intervalY;
			totalHeight += chHeight;
			if (alignV == AlignV.Bottom) infoY -= totalHeight;
			if (alignV == AlignV.Center) infoY -= totalHeight*0.5f;
			
			foreach (string line in lines) {
				// Every line is drawn opaque white, non-italic and top-aligned, since the block's
				// vertical alignment is already in infoY.
				this.AddLine(line, x0, infoY, z0,
				             chWidth, chHeight, intervalX, 
				             alignH, AlignV.Top, false,
				             1.0f,1.0f,1.0f,1.0f);
				infoY += intervalY;
			}
		}
		
		/// <summary>
		/// Cell fields give a character's slot in the texture and Draw fields the part drawn; the
		/// derived ratios place the draw box inside a cell of any size.
		/// </summary>
		private class CharDef {
			public float CharU = 0.0f, CharV = 0.0f, CharW = 1.0f, CharH = 1.0f;
			public float DrawU = 0.0f, DrawV = 0.0f, DrawW = 1.0f, DrawH = 1.0f;
			
			public float posOffsetX, posOffsetY;
			public float sizeScaleX  = 1.0f, sizeScaleY = 1.0f;
			
			public CharDef(float cU, float cV, float cW, float cH, float dU, float dV, float dW, float dH) {
				CharU = cU;
				CharV = cV;
				CharW = cW;
				CharH = cH;
				DrawU = dU;
				DrawV = dV;
				DrawW = dW;
				DrawH = dH;
				
				posOffsetX = (dU - cU)/cW;
				posOffsetY = (dV - cV)/cH;
				sizeScaleX = dW/cW;
				sizeScaleY = dH/cH;
			}
		}
	}

}
