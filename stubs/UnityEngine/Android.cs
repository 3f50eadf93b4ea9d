// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass: a device whose static "setX"/"getX" calls keep X in memory.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		internal string className;

		// setText("a") は className.Text に "a" を置き、getText() はそれを返す
		public void CallStatic(string methodName, params object[] args) {
			store[Key(methodName)] = args.Length == 1 ? args[0] : args;
		}
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			object v;
			return store.TryGetValue(Key(methodName), out v) && v is ReturnType r ? r : default(ReturnType);
		}
		string Key(string method) {
			if (method.Length > 3 && (method.StartsWith("set") || method.StartsWith("get"))) method = method.Substring(3);
			return className + "." + method;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { this.className = className; }
	}
}
