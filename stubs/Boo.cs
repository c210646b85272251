// Stand-in for the runtimes of Boo and UnityScript, the languages that the scripts were converted
// from (the package registry does not serve Boo.Lang): only the helpers that the converted code calls.
using System;
using System.Collections;

namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        // A string joined with a string or with any value.
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
    }
}

namespace UnityScript.Lang {
    public static class UnityRuntimeServices {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable) obj).GetEnumerator();
        // Writes a changed value-type element back to the collection; the converted code only
        // iterates Transforms, which are references, so nothing is left to write.
        public static void Update(IEnumerator e, object newValue) { }
    }
}
