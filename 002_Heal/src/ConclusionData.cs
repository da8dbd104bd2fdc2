/*
 * Mutable state that ConclusionScene keeps between frames: the skit step and its countdown, the
 * tank's starting Z, and the credits view.
 */
using System;


namespace Heal
{
	public class ConclusionData
	{
		public EndView EndView;
		
		// Skit.
		public int SkitPhase = 0;
		public float SkitTime = 0;
		public int EndViewPhase = 0;
		
		// Skit data.
		public float InitialTankZ = 0;
		
		// Message.
		public String Message = "";
		public float MessageAlpha = 0;
		
		// EndConclusionScene.
		public bool EndConclusionScene = false;
		
		// OffscreenRequest.
		public bool OffscreenDrawRequested = false;
		
		
		public ConclusionData()
		{
		}
	}
}
