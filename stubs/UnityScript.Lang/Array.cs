// Replacement for UnityScript's dynamic Array (UnityScript.Lang.dll, which no registry serves): a
// list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public Array(params object[] items) : base(items) { }
	}
}
