/*
 * Loads a text mesh into flat vertex arrays, a ushort index list, optional per-node bind matrices
 * with their inverses, and parts that each cover an index range with bone names and a texture
 * path. TextStream supplies the tokens, and label tokens are dropped by bare GetNext calls, so the
 * reads must follow the file's exact order. After LoadFromFile, SetVBToDevise and SetTexToDevise
 * pass the data to Drawer and keep the returned IDs, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;


namespace Jalvetro{

	public class Model : IDisposable
	{
		private int vCount;
		private float[] pos, nor, uV, color, weight;
		private ushort[] Index;
		
		/// <summary>
		/// -1 means no vertex buffer exists yet; Dispose and SetVBToDevise both test for it.
		/// </summary>
		private int vBuffID = -1;
		
		public ModelPart[] ModelPart;
		
		private Dictionary<string,Mat4> bindMat = new Dictionary<string, Mat4>();
		public Dictionary<string,Mat4> BindMatInv = new Dictionary<string, Mat4>();
	
		public Model(){
		}
		
		/// <summary>
		/// Dispose resets each ID to -1, so running it from the finalizer after an explicit call
		/// releases nothing twice.
		/// </summary>
		~Model(){
			Dispose();
		}
		
		public void Dispose(){
			if (vBuffID >= 0) {
				Drawer.DestroyVBuff(vBuffID);
				vBuffID = -1;
			}
			
			if (ModelPart == null) return;
			foreach(ModelPart part in ModelPart){
				if (part.TexID >= 0) {
					Drawer.DestroyTex(part.TexID);
					part.TexID = -1;
				}
			}
		}
		
		public void LoadFromFile(string fullPath){
			using(TextStream txStream = new TextStream(fullPath)){
				txStream.GetNext();

				txStream.GetNext();
				txStream.GetNext();
				int vTypeCount = int.Parse(txStream.GetNext());

				txStream.GetNext();
				List<VAttType> attributeTypes = new List<VAttType>();
				// Only the five names shown add an entry, and the list order sets the order in
				// which each vertex's values are read below.
				for(int i=0; i<vTypeCount; i++){
					string order = txStream.GetNext();
					if(order == "Pos")
						attributeTypes.Add(VAttType.Pos);
					if(order == "Norm")
						attributeTypes.Add(VAttType.Normal);
					if(order == "Map")
						attributeTypes.Add(VAttType.UV);
					if(order == "Color")
						attributeTypes.Add(VAttType.Color);
					if(order == "Weight")
						attributeTypes.Add(VAttType.Weight);
				}
				
				txStream.GetNext();
				int triCount = int.Parse(txStream.GetNext());
				// Arrays are sized for all five attributes whatever the header lists, so an
				// attribute the file lacks stays zero. Example: 2 triangles give 6 vertices, 18
				// position and normal floats, 12 UV floats and 24 color and weight floats.
				vCount = triCount*3;
				pos = new float[3*triCount*3];
				nor = new float[3*triCount*3];
                uV = new float[2*triCount*3];
				color = new float[4*triCount*3];
                weight = new float[4*triCount*3];
				
				
				txStream.GetNext();
				int vZeroAtt = int.Parse(txStream.GetNext());
				txStream.GetNext();
				txStream.GetNext();
				for(int t=0; t<triCount*3; t++){
					txStream.GetNext(); //number
					foreach(VAttType attT in attributeTypes){
						switch(attT){
						case VAttType.Pos:
							pos[t*3]=float.Parse(txStream.GetNext());
							pos[t*3+1]=float.Parse(txStream.GetNext());
							pos[t*3+2]=float.Parse(txStream.GetNext());
							break;
						case VAttType.Normal:
							nor[t*3]=float.Parse(txStream.GetNext());
							nor[t*3+1]=float.Parse(txStream.GetNext());
							nor[t*3+2]=float.Parse(txStream.GetNext());
							break;
						case VAttType.UV:
							uV[t*2]=float.Parse(txStream.GetNext());
							uV[t*2+1]=float.Parse(txStream.GetNext());
							break;
						case VAttType.Color:
							color[t*4]=float.Parse(txStream.GetNext());
							color[t*4+1]=float.Parse(txStream.GetNext());
							color[t*4+2]=float.Parse(txStream.GetNext());
							color[t*4+3]=float.Parse(txStream.GetNext());
							break;
						case VAttType.Weight:
							weight[t*4]=float.Parse(txStream.GetNext());
							weight[t*4+1]=float.Parse(txStream.GetNext());
							weight[t*4+2]=float.Parse(txStream.GetNext());
							weight[t*4+3]=float.Parse(txStream.GetNext());
							break;
						default:
							break;
						}
					}
				}
				
				txStream.GetNext();
				txStream.GetNext();
				int indexCount = int.Parse(txStream.GetNext());
				// Each index is parsed as ushort, so a value outside 0..65535 makes ushort.Parse
				// throw.
				Index = new ushort[indexCount];
				txStream.GetNext();
				txStream.GetNext();
				for(int i = 0;i<indexCount;i++){
					Index[i] = ushort.Parse(txStream.GetNext());
				}
				
				txStream.GetNext();
				// Peek reads without consuming, which makes the bind-matrix section optional; when
				// it is absent, the peeked token is dropped as the label before the part count.
				if(txStream.Peek() == "BindMatCount"){
					txStream.GetNext();
					int bindMatCount = int.Parse(txStream.GetNext());
					txStream.GetNext();
					txStream.GetNext();
					for(int i=0;i<bindMatCount;i++){
						string nodeName = txStream.GetNext();
						Mat4 bindMatVaule = new Mat4(float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()),
						                             float.Parse(txStream.GetNext()));
						// Dictionary.Add throws on a repeated node name.
						bindMat.Add(nodeName ,bindMatVaule );
						BindMatInv.Add(nodeName, bindMat[nodeName].Inverse());
					}
					txStream.GetNext();
				}
				
				txStream.GetNext();
				int partCount = int.Parse(txStream.GetNext());
				ModelPart = new ModelPart[partCount];
				for(int p=0;p<partCount;p++)
					ModelPart[p]=new ModelPart();
				
				txStream.GetNext();
				txStream.GetNext();
				for(int p=0;p<partCount;p++){
					txStream.GetNext();
					ModelPart[p].IndexBegin = int.Parse(txStream.GetNext());
					txStream.GetNext();
					ModelPart[p].IndexCount = int.Parse(txStream.GetNext());
					txStream.GetNext();
					int boneInfCount = int.Parse(txStream.GetNext());
					txStream.GetNext();
					txStream.GetNext();
			
					// Only up to four bone/parent pairs have fields, and names not read stay null.
					// Example: a count of 2 fills BoneName0, ParentName0, BoneName1 and
					// ParentName1.
					if (boneInfCount>0) ModelPart[p].BoneName0 = txStream.GetNext();
					if (boneInfCount>0) ModelPart[p].ParentName0 = txStream.GetNext();
					if (boneInfCount>1) ModelPart[p].BoneName1 = txStream.GetNext();
					if (boneInfCount>1) ModelPart[p].ParentName1 = txStream.GetNext();
					if (boneInfCount>2) ModelPart[p].BoneName2 = txStream.GetNext();
					if (boneInfCount>2) ModelPart[p].ParentName2 = txStream.GetNext();
					if (boneInfCount>3) ModelPart[p].BoneName3 = txStream.GetNext();
					if (boneInfCount>3) ModelPart[p].ParentName3 = txStream.GetNext();
					
					
					txStream.GetNext();
					txStream.GetNext();
					ModelPart[p].TexFullPath = "Application/Data/Tex/" + txStream.GetNext();
				}
				
				txStream.GetNext();
			}
		}
		
		public void SetVBToDevise(){
			// Returns at once if a buffer exists, so arrays loaded later are not uploaded by
			// another call; LoadFromFile must run first because Index.Length sizes the index
			// buffer. All five attributes are declared and uploaded even when the file lacked
			// some.
			if (vBuffID >= 0) return;
			Drawer.CreateVBuff(out vBuffID, new AttributeSet(VAttType.Pos, VAttType.Normal, VAttType.UV, VAttType.Color, VAttType.Weight), true, vCount, Index.Length); 
			Drawer.SetVBuffPosFloat3(vBuffID, pos, 0, 0, vCount);
			Drawer.SetVBuffUV(vBuffID, uV, 0, 0, vCount);
			Drawer.SetVBuffNor(vBuffID, nor, 0, 0, vCount);
			Drawer.SetVBuffColor(vBuffID, color, 0, 0, vCount);
			Drawer.SetVBuffWeight(vBuffID , weight,0,0,vCount);
			Drawer.SetVBuffIndex(vBuffID, Index, 0, 0, Index.Length);
			Drawer.UpdateVBuff(vBuffID);
		}

		public void SetTexToDevise() {
			// Parts whose TexID is 0 or more are skipped, so a repeated call loads only missing
			// textures; ModelPart must already be set by LoadFromFile.
			foreach (ModelPart part in ModelPart) {
				if (part.TexID >= 0) continue;
				Drawer.LoadTex(out part.TexID, part.TexFullPath, true);
			}
		}
		
		public int GetVBuffID(){
			return vBuffID;
		}
	}
	
	/// <summary>
	/// One index range of the model's buffer with its texture and bone names; TexID stays -1 until
	/// SetTexToDevise loads the texture.
	/// </summary>
	public class ModelPart {
		public int IndexBegin, IndexCount;
		public string TexFullPath;
		
		public int TexID = -1;
		public string BoneName0 = null;
		public string BoneName1 = null;
		public string BoneName2 = null;
		public string BoneName3 = null;
		public string ParentName0 = null;
		public string ParentName1 = null;
		public string ParentName2 = null;
		public string ParentName3 = null;
	}
	
	
	/// <summary>
	/// Reads a UTF-8 file as tokens on demand, one line at a time: blank lines and lines starting
	/// with ';' are skipped, and the rest are split on commas, spaces, tabs and line-break
	/// characters outside double quotes.
	/// </summary>
	public class TextStream : IDisposable {
		
		private System.IO.StreamReader sr;
		private List<string> texts = new List<string>();
		/// <summary>
		/// texts holds the current line's tokens and textIndex the next one to return; a new line
		/// is read only when textIndex passes the end.
		/// </summary>
		private int textIndex = 0;
		
		public TextStream(string fullPath) {
			sr = new System.IO.StreamReader(fullPath, System.Text.Encoding.GetEncoding("utf-8"));
		}
		
		~TextStream() {
			Dispose();
		}
		
		/// <summary>
		/// Setting sr to null makes a second call, such as from the finalizer, skip the Close.
		/// </summary>
		public void Dispose() {
			if(sr != null) sr.Close();
			sr = null;
		}
		
		public string Peek() {
			return getNextInternal(0);
		}
		
		public string GetNext() {
			return getNextInternal(1);
		}
		
		/// <summary>
		/// subIndex is 0 for Peek and 1 for GetNext, so Peek returns the same token the following
		/// GetNext will. Returns null once no line with tokens remains.
		/// </summary>
		private string getNextInternal(int subIndex){
			string re = null;
			if (textIndex > texts.Count - 1) {
				for (string sLine = sr.ReadLine(); sLine != null; sLine = sr.ReadLine()) {
					if (sLine == "") continue;
					if (sLine[0] == ';') continue;
					texts = splitLineCSVStyle(sLine);
					// A line holding only separators yields no token and is skipped as well.
					if (texts.Count == 0) continue;
					textIndex = 0;
					re = texts[textIndex];
					textIndex += subIndex;
					return re;
				}
				return null;
				
			} else {
				re = texts[textIndex];
				textIndex += subIndex;
				return re;
			}
		}
		
		private List<string> splitLineCSVStyle(string line) {
			char[] ignores = {',', ' ', '\t', '\n', '\r'};
			char[] includes = {};
			return splitLine(line, ignores, includes);
		}
		
		//ダブルクォートで囲まれた箇所は区切り文字扱いにならない
		private List<string> splitLine(string line, char[] ignores, char[] includes) {
			// Quote characters stay inside the token. Example: a, "b c",d yields a, "b c" with its
			// quotes, and d.
			List<string> re = new List<string>();
			string temp = "";
			bool inWord = false;
			foreach (char C in line) {
  				bool boolEnterTemp = false;
				bool boolExitTemp = false;
				if (C == '"') {
					if (inWord) inWord = false;
					else inWord = true;
				}
				// A character in ignores ends the current token and is dropped; one only in
				// includes ends it and becomes a one-character token. Runs of separators give no
				// empty tokens because an empty temp is never added.
				if (!inWord) {
					foreach (char ignore in ignores) {
  						if (C == ignore) boolEnterTemp = true;
					}
					foreach (char include in includes) {
  						if (C == include) boolEnterTemp = true;
					}
					foreach (char ignore in ignores) {
  						if (C == ignore) boolExitTemp = true;
					}
				}
				if (!boolEnterTemp) {
					temp += C;
				}else {
					if (temp != "") re.Add(temp);
					if (!boolExitTemp) re.Add(new string(C, 1));
					temp = "";
				}
			}
			if (temp != "") re.Add(temp);
			return re;			
		}
	}
}
