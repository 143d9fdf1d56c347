// Stand-in for the UnityScript runtime (not Unity's): the few Boo and UnityScript helpers that
// the scripts compiled from UnityScript call.
using System;
using System.Globalization;

namespace Boo.Lang
{
	/// <summary>Namespace placeholder: the scripts import it.</summary>
	class BooLangNamespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static string Text(object o) { return Convert.ToString(o, CultureInfo.InvariantCulture); }

		/// <summary>String concatenation as UnityScript does it.</summary>
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + Text(rhs); }
		public static string op_Addition(object lhs, string rhs) { return Text(lhs) + rhs; }
	}
}

namespace UnityScript
{
	/// <summary>Namespace placeholder: the scripts import it.</summary>
	class UnityScriptNamespace { }
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value.Trim(), CultureInfo.InvariantCulture); }
		public static float parseFloat(int value) { return value; }
	}
}
