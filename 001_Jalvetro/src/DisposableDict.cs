/*
 * A dictionary whose Dispose calls Dispose on each stored value, leaving every entry in place.
 */
using System;
using System.Collections.Generic;

namespace Jalvetro{

	public class DisposableDict<KeyType,ValType> : Dictionary<KeyType,ValType> , IDisposable
		where ValType : IDisposable
	{
		public void Dispose(){
			foreach(ValType val in Values){
				val.Dispose();
			}
		}
	} 
}
