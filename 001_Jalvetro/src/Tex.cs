/*
 * Wraps a Texture2D, created either from an image file with repeat or clamp wrapping, or empty
 * with a given size, mipmap setting, pixel format and renderable option. Width and height are read
 * once from the created texture and kept read-only.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
namespace Jalvetro {
	public class Tex: IDisposable{
		public enum PixelFmt{
			RBGA,
			D16,
			D24,
		}
		
		readonly int width;
		readonly int height;
		Texture2D dat=null;

		public Tex(string fullPath,bool repeat){
			dat=new Texture2D(fullPath,false);
			if(repeat) dat.SetWrap(TextureWrapMode.Repeat);
			else dat.SetWrap(TextureWrapMode.ClampToEdge);
			width = dat.Width;
			height = dat.Height;
		}
		public Tex(
		 int newWidth,
		 int newHeight,
		 bool newMipmap,
		 PixelFmt newFmt,
		 bool renderable
		){
			// RBGA, D16 and D24 map to Rgba, Depth16 and Depth24; generated textures always use
			// Repeat wrapping.
			PixelFormat format = PixelFormat.Rgba;
			if(newFmt==PixelFmt.RBGA)	format = PixelFormat.Rgba;
			if(newFmt==PixelFmt.D16)	format = PixelFormat.Depth16;
			if(newFmt==PixelFmt.D24)	format = PixelFormat.Depth24;
			PixelBufferOption option = PixelBufferOption.None;
			if(renderable) option = PixelBufferOption.Renderable;
			dat=new Texture2D(newWidth,newHeight,newMipmap,format,option);
			dat.SetWrap(TextureWrapMode.Repeat);
			width = dat.Width;
			height = dat.Height;
		}
		/// <summary>
		/// The finalizer also calls Dispose; the null check there makes any later call do nothing.
		/// </summary>
		~Tex(){ Dispose(); }
		public void Dispose(){
			if(dat!=null){
				dat.Dispose();
				dat = null;
			}
		}
		public Texture2D GetDat(){ return dat; }
		public int GetWidth(){ return width; }
		public int GetHeight(){ return height; }
	}
}
