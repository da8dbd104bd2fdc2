/*
 * Owns one VertexBuffer laid out by an AttributeSet and writes per-attribute vertex data and
 * indices into it.
 */
using System;
using Sce.PlayStation.Core.Graphics;
namespace Jalvetro {
	public class VBuff : IDisposable {
		public AttributeSet AttSet;
		public int VCount;
		public int ICount;
		public bool HasIndex= false;
		public VertexBuffer Buff= null;

        public VBuff(
         AttributeSet newVSet,
         bool hasIndex,
         int newVCount,
         int newICount){
			initialize(newVSet,hasIndex,newVCount,newICount);
		}
		void initialize(
         AttributeSet newAttSet,
         bool hasIndex,
         int newVCount,
         int newICount){
			// Releases any previous buffer first, so calling initialize again replaces it.
			Dispose();
			// The set is copied; its order fixes both the VertexFormat list passed to the buffer
			// and the stream index used by SetVData.
			AttSet = newAttSet.Copy();
			HasIndex = hasIndex;
			VCount = newVCount;
			ICount = newICount;
			if(hasIndex) Buff = new VertexBuffer(
			 newVCount,newICount,
			 newAttSet.GetVFormat());
			else         Buff = new VertexBuffer(
			 newVCount,
			 newAttSet.GetVFormat());
		}
		public void Update(){
		}
		public void SetVData(VAttType att, float[] src, int toIndex, int fromIndex,int count){
			int index = AttSet.GetAttributeIndex(att);
			// The index is the attribute's position in AttSet, which is also its position in the
			// format array the buffer was built with.
			Buff.SetVertices(index,src,toIndex,fromIndex,count);
		}
		public void SetIndex(ushort[] src, int toIndex, int fromIndex,int count){
			Buff.SetIndices(src,toIndex,fromIndex,count);
		}
		public void Dispose(){
			if(Buff!=null){
				Buff.Dispose();
				Buff = null;
			}
		}
	}
}
