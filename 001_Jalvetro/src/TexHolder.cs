/*
 * Holds one Tex, either generated here and owned alone, or loaded from a file and shared, with
 * CreateCopy making holders that reuse that Tex and add their IDs to the same list. Dispose frees
 * a generated Tex directly; a file holder removes its ID and disposes the shared Tex only once the
 * list is empty.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;


namespace Jalvetro{

	public class TexHolder : IDisposable
	{
		private TexType TType;
		private string fullPath;
		private Tex TexRef;
		private int TexID;
		private List<int> iDListRef = null;

		public static TexHolder CreateForGenerated(int width, int height, bool renderable) {
			// Generated holders have an empty path, ID -1 and no ID list.
			return new TexHolder(TexType.Generated, "", new Tex(width, height, false, Tex.PixelFmt.RBGA, renderable), -1, null);
		}
		
		public static TexHolder CreateForFileLoaded(string newFullPath, bool repeat, int newID, List<int> newIDListRef) {
			return new TexHolder(TexType.File, newFullPath, new Tex(newFullPath, repeat), newID, newIDListRef);
		}

		private TexHolder(TexType newTexType, string newFullPath, Tex newTexRef, int newID, List<int> newIDListRef) {
			TType = newTexType;
			fullPath = newFullPath;
			TexRef = newTexRef;
			TexID = newID;
			iDListRef = newIDListRef;
			if (newIDListRef != null) {
				iDListRef.Add(newID);
			}
		}
		
		/// <summary>
		/// The copy is always file type and shares this holder's Tex; its ID is added to the given
		/// list.
		/// </summary>
		public TexHolder CreateCopy(int newID, List<int> newIDListRef) {
			return new TexHolder(TexType.File, fullPath, TexRef, newID, newIDListRef);
		}
		
		public void Dispose() {
			if (TType == TexType.Generated) {
				TexRef.Dispose();
				TexRef = null;
			}
			if (TType == TexType.File) {
				for (int i=0; i<iDListRef.Count; i++) {
					if (iDListRef[i] == TexID) {
						iDListRef.RemoveAt(i);
						break;
					}
				}
				if (iDListRef.Count == 0)
					TexRef.Dispose();
				TexRef = null;
			}
		}
		
		public Tex GetTexRef() {
			return TexRef;
		}
		
		public TexType GetTexType() {
			return TType;
		}
		
		public string GetFullPath() {
			return fullPath;
		}

		public enum TexType {
			Generated, File
		}
	}
}
