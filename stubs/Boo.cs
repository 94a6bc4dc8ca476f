// Stand-in for Boo's runtime (Boo.Lang, Boo.Lang.Runtime), which the decompiled UnityScript calls and NuGet
// does not serve, and for UnityScript's Array (UnityScript.Lang).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static string Text(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString();

		/// <summary>UnityScript's + with a string on either side: both joined as text.</summary>
		public static string op_Addition(string a, string b) => a + b;
		public static string op_Addition(string a, object b) => a + Text(b);
		public static string op_Addition(object a, string b) => Text(a) + b;

		public static bool op_Equality(Array a, Array b)
		{
			if (a == null || b == null) return a == b;
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (!Equals(a.GetValue(i), b.GetValue(i))) return false;
			return true;
		}
	}
}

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
