/*
 * Draws a skip prompt, a button icon with a localized label, at a fixed screen spot. The owner
 * drives its opacity through SetShow and Update: while shown it fades in at one full alpha per
 * second, capped at 1, and hiding it clears alpha at once.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal {
	public class SkipView {
		private World worldRef;
		
		private float alpha;
		
		private bool showing = false;
		
		public SkipView(World newWorldRef) {
			this.worldRef = newWorldRef;
			this.alpha = 1.0f;
		}
		
		public void SetShow(bool src) {
			this.showing = src;
		}
		
		public void Update(float dT) {
			if (this.showing) {
				this.alpha = System.Math.Min(1.0f, this.alpha + 1.0f * dT);
			} else {
				this.alpha = 0.0f;
			}
		}
		
		public void UpdateSprite(Spriter spriterRef, Writer writerRef) {
			float x, y;
			float u, v;
			
			x = 960.0f - 120.0f;
			y = 500.0f;
			u = 691.0f;
			v = 312.0f;
			// Option.IsCircleOK selects a different source u for the button icon.
			if (Option.IsCircleOK == true) { u = 741.0f; }
			spriterRef.AddRect(x, y, 0.5f, 20.0f, 20.0f, u, v, 40.0f, 40.0f, 1.0f, 1.0f, 1.0f, this.alpha);
			
			string line;
			line = "スキップ";
			if (Option.Language == Language.English) { line = "Skip"; }
			writerRef.AddLine(line, x + 24.0f, y, 0.5f, 20.0f, 20.0f, 16.0f, AlignH.Left, AlignV.Center, false, 1.0f, 1.0f, 1.0f, this.alpha);
		}
	}
}
