/*
 * Collects textured, colored triangles in fixed-size CPU arrays and copies them to one Drawer
 * vertex buffer. The Add methods append vertices with the current position and UV transforms
 * applied and mark the data stale; SetToDevice creates the buffer on first use at full capacity
 * and uploads only when stale; Clear empties the batch for reuse. The texture is either loaded
 * here and owned, or borrowed by ID and left alone by Dispose.
 */
using System;
using Sce.PlayStation.Core;


namespace Jalvetro{

	public class Spriter : IDisposable
	{
		private int vBuffID = -1;
		private int texID = -1;
		private readonly int maxVCount;
		private readonly int maxICount;
		private int vCount = 0;
		private int vIndexCount = 0;
		/// <summary>
		/// False whenever the arrays hold data not yet uploaded; cleared by the Add methods and
		/// Clear, set by SetToDevice.
		/// </summary>
		private bool vBValid = false;
		/// <summary>
		/// True only when texID came from SetTexToDevise, so Dispose destroys only textures this
		/// object loaded.
		/// </summary>
		private bool meCreatedTex;
		
		private float[] pos, uV, color;
		private ushort[] vIndex;
		/// <summary>
		/// Applied once per vertex as value*scale+offset inside the Add methods, so changing a
		/// transform later does not move vertices already added; z is never transformed.
		/// </summary>
		private float scaleX = 1.0f, offsetX = 0.0f, scaleY = 1.0f, offsetY = 0.0f;
		private float scaleU = 1.0f, offsetU = 0.0f, scaleV = 1.0f, offsetV = 0.0f;
		
		/// <summary>
		/// Capacity is fixed here: per vertex 3 position, 2 UV and 4 color floats.
		/// </summary>
		public Spriter(int newMaxVCount, int newMaxICount)	{
			maxVCount = newMaxVCount;
			maxICount = newMaxICount;
			pos = new float[maxVCount*3];
			uV = new float[maxVCount*2];
			color = new float[maxVCount*4];
			vIndex = new ushort[maxICount];
		}
		
		~Spriter()	{
			Dispose();
		}

		/// <summary>
		/// Also run by the finalizer; each ID is reset to -1 so it is released once.
		/// </summary>
		public void Dispose()	{
			if (vBuffID >= 0) {
				Drawer.DestroyVBuff(vBuffID);
				vBuffID = -1;
			}
			if (texID >= 0 && meCreatedTex) {
				Drawer.DestroyTex(texID);
				texID = -1;
			}
		}

		public void SetPosTransForm(float newScaleX, float newoffsetX, float newScaleY, float newoffsetY) {
			scaleX = newScaleX;
			offsetX = newoffsetX;
			scaleY = newScaleY;
			offsetY = newoffsetY;
		}

		public void SetUVTransForm(float newScaleU, float newoffsetU, float newScaleV, float newoffsetV) {
			scaleU = newScaleU;
			offsetU = newoffsetU;
			scaleV = newScaleV;
			offsetV = newoffsetV;
		}
		
		public void SetToDevice() {
			// The buffer is sized for maxVCount and maxICount once, then only the first vCount
			// vertices and vIndexCount indices are copied on each upload.
			if (!vBValid) {
				if (vBuffID < 0) {
					Drawer.CreateVBuff(out vBuffID, new AttributeSet(VAttType.Pos, VAttType.UV, VAttType.Color), true, maxVCount, maxICount);
				}
				Drawer.SetVBuffPosFloat3(vBuffID, pos, 0, 0, vCount);
				Drawer.SetVBuffUV(vBuffID, uV, 0, 0, vCount);
				Drawer.SetVBuffColor(vBuffID, color, 0, 0, vCount);
				Drawer.SetVBuffIndex(vBuffID, vIndex, 0, 0, vIndexCount);
				Drawer.UpdateVBuff(vBuffID);
				vBValid = true;
			}
		}
		
		public void SetTexToDevise(string fullPath) {
			// Only the first of SetTexToDevise and SetCreatedTex takes effect, since both act only
			// while texID is below 0.
			if (texID < 0) {
				Drawer.LoadTex(out texID, fullPath, false);
				meCreatedTex = true;
			}
		}
		
		public void SetCreatedTex(int src) {
			if (texID < 0) {
				texID = src;
				meCreatedTex = false;
			}
		}
		
		public int GetVBuffID(){
			return vBuffID;
		}
		
		public int GetTexID(){
			return texID;
		}
		
		public int GetIndexCount(){
			return vIndexCount;
		}
		
		/// <summary>
		/// Counts are reset but the arrays keep old values, which the next Adds overwrite; the
		/// device buffer is kept.
		/// </summary>
		public void Clear() {
			vCount = 0;
			vIndexCount = 0;
			vBValid = false;
		}
		
		public void AddTriangle(
			float newX0, float newY0, float newZ0, 
			float newX1, float newY1, float newZ1, 
			float newX2, float newY2, float newZ2, 
			float newU0, float newV0, 
			float newU1, float newV1, 
			float newU2, float newV2, 
			float newR, float newG, float newB, float newA) {
			// A triangle that would exceed either capacity is dropped whole and silently, leaving
			// earlier data untouched.
			if (vCount+3 > maxVCount) return;
			if (vIndexCount+3 > maxICount) return;
			
			// Example: with scaleX 2 and offsetX 10, an x of 3 is stored as 16.
			pos[3*vCount] = newX0 * scaleX + offsetX;
			pos[3*vCount+1] = newY0 * scaleY + offsetY;
			pos[3*vCount+2] = newZ0;
			uV[2*vCount] = newU0 * scaleU + offsetU;
			uV[2*vCount+1] = newV0 * scaleV + offsetV;
			color[4*vCount] = newR;
			color[4*vCount+1] = newG;
			color[4*vCount+2] = newB;
			color[4*vCount+3] = newA;
			vCount++;

			pos[3*vCount] = newX1 * scaleX + offsetX;
			pos[3*vCount+1] = newY1 * scaleY + offsetY;
			pos[3*vCount+2] = newZ1;
			uV[2*vCount] = newU1 * scaleU + offsetU;
			uV[2*vCount+1] = newV1 * scaleV + offsetV;
			color[4*vCount] = newR;
			color[4*vCount+1] = newG;
			color[4*vCount+2] = newB;
			color[4*vCount+3] = newA;
			vCount++;

			pos[3*vCount] = newX2 * scaleX + offsetX;
			pos[3*vCount+1] = newY2 * scaleY + offsetY;
			pos[3*vCount+2] = newZ2;
			uV[2*vCount] = newU2 * scaleU + offsetU;
			uV[2*vCount+1] = newV2 * scaleV + offsetV;
			color[4*vCount] = newR;
			color[4*vCount+1] = newG;
			color[4*vCount+2] = newB;
			color[4*vCount+3] = newA;
			vCount++;
			
			// Each triangle gets its own three vertices, indexed in the order given.
			vIndex[vIndexCount] = (ushort)(vCount-3);
			vIndex[vIndexCount+1] = (ushort)(vCount-2);
			vIndex[vIndexCount+2] = (ushort)(vCount-1);
			vIndexCount += 3;
			vBValid = false;
		}
		
		public void AddQuad(
			float newX0, float newY0, float newZ0, 
			float newX1, float newY1, float newZ1, 
			float newX2, float newY2, float newZ2, 
			float newX3, float newY3, float newZ3, 
			float newU0, float newV0, 
			float newU1, float newV1, 
			float newU2, float newV2, 
			float newU3, float newV3, 
			float newR0, float newG0, float newB0, float newA0,
			float newR1, float newG1, float newB1, float newA1,
			float newR2, float newG2, float newB2, float newA2,
			float newR3, float newG3, float newB3, float newA3) {
			// A quad needs 4 vertices and 6 indices; if either would overflow, nothing is added.
			if (vCount+4 > maxVCount) return;
			if (vIndexCount+6 > maxICount) return;
			
			pos[3*vCount] = newX0 * scaleX + offsetX;
			pos[3*vCount+1] = newY0 * scaleY + offsetY;
			pos[3*vCount+2] = newZ0;
			uV[2*vCount] = newU0 * scaleU + offsetU;
			uV[2*vCount+1] = newV0 * scaleV + offsetV;
			color[4*vCount] = newR0;
			color[4*vCount+1] = newG0;
			color[4*vCount+2] = newB0;
			color[4*vCount+3] = newA0;
			vCount++;

			pos[3*vCount] = newX1 * scaleX + offsetX;
			pos[3*vCount+1] = newY1 * scaleY + offsetY;
			pos[3*vCount+2] = newZ1;
			uV[2*vCount] = newU1 * scaleU + offsetU;
			uV[2*vCount+1] = newV1 * scaleV + offsetV;
			color[4*vCount] = newR1;
			color[4*vCount+1] = newG1;
			color[4*vCount+2] = newB1;
			color[4*vCount+3] = newA1;
			vCount++;

			pos[3*vCount] = newX2 * scaleX + offsetX;
			pos[3*vCount+1] = newY2 * scaleY + offsetY;
			pos[3*vCount+2] = newZ2;
			uV[2*vCount] = newU2 * scaleU + offsetU;
			uV[2*vCount+1] = newV2 * scaleV + offsetV;
			color[4*vCount] = newR2;
			color[4*vCount+1] = newG2;
			color[4*vCount+2] = newB2;
			color[4*vCount+3] = newA2;
			vCount++;
			
			pos[3*vCount] = newX3 * scaleX + offsetX;
			pos[3*vCount+1] = newY3 * scaleY + offsetY;
			pos[3*vCount+2] = newZ3;
			uV[2*vCount] = newU3 * scaleU + offsetU;
			uV[2*vCount+1] = newV3 * scaleV + offsetV;
			color[4*vCount] = newR3;
			color[4*vCount+1] = newG3;
			color[4*vCount+2] = newB3;
			color[4*vCount+3] = newA3;
			vCount++;
			
			// Two triangles, corners 0-1-2 and 0-2-3 of the quad. Example: the first quad in an
			// empty batch gets indices 0,1,2,0,2,3 and the second 4,5,6,4,6,7.
			vIndex[vIndexCount] = (ushort)(vCount-4);
			vIndex[vIndexCount+1] = (ushort)(vCount-3);
			vIndex[vIndexCount+2] = (ushort)(vCount-2);
			vIndex[vIndexCount+3] = (ushort)(vCount-4);
			vIndex[vIndexCount+4] = (ushort)(vCount-2);
			vIndex[vIndexCount+5] = (ushort)(vCount-1);
			vIndexCount += 6;
			vBValid = false;
		}

		//こっちは色全部いっしょ
		public void AddQuad(
			float newX0, float newY0, float newZ0, 
			float newX1, float newY1, float newZ1, 
			float newX2, float newY2, float newZ2, 
			float newX3, float newY3, float newZ3, 
			float newU0, float newV0, 
			float newU1, float newV1, 
			float newU2, float newV2, 
			float newU3, float newV3, 
			float newR, float newG, float newB, float newA) {
			AddQuad(newX0,newY0,newZ0,newX1,newY1,newZ1,newX2,newY2,newZ2,newX3,newY3,newZ3,
			        newU0,newV0,newU1,newV1,newU2,newV2,newU3,newV3,
			        newR,newG,newB,newA,newR,newG,newB,newA,newR,newG,newB,newA,newR,newG,newB,newA);
		}
		
		public void AddRect(float newX0, float newY0, float newZ0, 
		                    float newWidth, float newHeight, 
		                    float newU0, float newV0, 
		                    float newUWidth, float newVHeight, 
		                    float newR = 1.0f, float newG = 1.0f, float newB = 1.0f, float newA = 1.0f) {
			// Corners run (x0,y0), (x0+w,y0), (x0+w,y0+h), (x0,y0+h), with UVs in the same
			// pattern. Example: x0 10, y0 20, width 5, height 8 give 10,20 15,20 15,28 10,28;
			// color defaults to opaque white.
			AddQuad(newX0,newY0,newZ0,
			        newX0+newWidth,newY0,newZ0,
			        newX0+newWidth,newY0+newHeight,newZ0,
			        newX0,newY0+newHeight,newZ0,
			        newU0,newV0,
			        newU0+newUWidth,newV0,
			        newU0+newUWidth,newV0+newVHeight,
			        newU0,newV0+newVHeight,
			        newR,newG,newB,newA);
		}
	}
}
