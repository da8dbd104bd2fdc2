/*
 * Holds a frame buffer to render into. It either wraps an existing one, with no depth buffer of
 * its own, or builds one over a texture with a 24-bit depth buffer of the same size. Dispose
 * releases whichever FrameBuffer is held, including one passed in.
 */
using System;
using Sce.PlayStation.Core.Graphics;
namespace Jalvetro {
	public class FrameBuff : IDisposable {
		FrameBuffer dat;
		DepthBuffer deapth;

		public FrameBuff(FrameBuffer fBufferRef){
			deapth = null;
			dat = fBufferRef;
		}
		public FrameBuff(Tex texRef){
			deapth = new DepthBuffer(
			 texRef.GetWidth(),
			 texRef.GetHeight(),
			 PixelFormat.Depth24);
			dat = new FrameBuffer();
			dat.SetColorTarget(
			 new RenderTarget(texRef.GetDat(),0)
			);
			dat.SetDepthTarget(deapth);
		}
		public void Dispose(){
			if(dat!=null){
				dat.Dispose();
				dat = null;
			}
			if(deapth!=null){
				deapth.Dispose();
				deapth = null;
			}
		}
		public FrameBuffer GetDat(){
			return dat;
		}
	}
}
