// Stand-in for UnityScript's Array (UnityScript.Lang), which the decompiled UnityScript uses and NuGet does not serve.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		ArrayList items = new ArrayList();
		public void Push(object value) => items.Add(value);
		public int length => items.Count;
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
