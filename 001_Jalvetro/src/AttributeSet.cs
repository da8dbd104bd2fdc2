/*
 * Describes a vertex layout as an ordered list of attribute types. From it, the class derives the
 * per-vertex float count, each attribute's float offset and slot index, a text key, and the
 * platform VertexFormat array. An attribute's position in the list is its slot index. Offsets add
 * up the float widths of the attributes before it. The ID, index map, float size and format array
 * are built on first use and cached, which holds because the list is never changed after
 * construction.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
namespace Jalvetro {
	public class AttributeSet {
		
		VAttType[] attList;
		VertexFormat[] vFormat = null;
		Dictionary<VAttType,int> attToIndex=null;
		string iD=null;
		int floatSize=0;

		public AttributeSet(params VAttType[] types){
			// Copies the elements one by one, so later writes to the caller's array do not reach
			// this set.
			attList=new VAttType[types.Length];
			for(int i=0;i<types.Length;i++) attList[i] = types[i];
		}
		public AttributeSet Copy(){
			return new AttributeSet(attList);
		}
		public int GetCount() {
			return attList.Length;
		}
		public VAttType GetAtt(int index){					
			return attList[index];
		}
		public string GetID(){
			if(iD==null){
				iD="";
				// The key is the concatenated ToString text of each attribute in order, so sets
				// with the same types in a different order get different keys.
				for(int i=0;i<attList.Length;i++) iD+=attList[i].ToString();
			}
			return iD;
		}
		public int GetAttributeIndex(VAttType dType){
			if(attToIndex==null){
				attToIndex = new Dictionary<VAttType,int>();
				// Dictionary.Add throws on a repeated attribute type, so a set may hold each type
				// only once; the indexer below throws for a type not in the set.
				for(int i=0;i<attList.Length;i++) attToIndex.Add(attList[i],i);
			}
			return attToIndex[dType];
		}
		public int GetFloatSize(){
			if(floatSize<=0){
				floatSize = 0;
				for(int i=0;i<attList.Length;i++){
					floatSize += AttToFloatCount(attList[i]);
				}
			}
			return floatSize;
		}
		public int GetFloatOffset(VAttType dType){
			int floatCount = 0;
			for(int i=0;i<attList.Length;i++){
				// Example: for Pos, UV, Color the offset of Color is 3+2=5 and GetFloatSize is 9;
				// a type not in the set returns the total float count.
				if(attList[i]==dType) return floatCount;
				floatCount += AttToFloatCount(attList[i]);
			}
			return floatCount;
		}
		public VertexFormat[] GetVFormat(){
			if(vFormat==null){
				List<VertexFormat> vFList = new List<VertexFormat>();
				// Types other than the five checked here add no entry to the format array.
				foreach(VAttType att in attList){
					if(att==VAttType.Pos) vFList.Add(VertexFormat.Float3);
					if(att==VAttType.Normal) vFList.Add(VertexFormat.Float3);
					if(att==VAttType.UV) vFList.Add(VertexFormat.Float2);
					if(att==VAttType.Color) vFList.Add(VertexFormat.Float4);
					if(att==VAttType.Weight) vFList.Add(VertexFormat.Float4);
				}
				vFormat = vFList.ToArray();
			}
			return vFormat;
		}

		public static int AttToFloatCount(VAttType dType){
			if(dType==VAttType.Pos)		return 3;
			if(dType==VAttType.Normal)	return 3;
			if(dType==VAttType.UV)		return 2;
			if(dType==VAttType.Color)	return 4;
			if(dType==VAttType.Weight)	return 4;
            return 1;
		}
	}
}
