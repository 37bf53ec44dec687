// Stand-in for Unity's Android bridge (JNI and the Java objects that it reaches) on a stand-in device, with only the
// members that src/ calls. No Java runs: the activity's runOnUiThread runs the runnable that it is given, the other
// calls hand back objects, and the bridge records every call. "com.unity.wrapper.LeadBoltUnity", the LeadBolt ad
// service, shows no ad: its calls are only recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public delegate void AndroidJavaRunnable ();

	public static class AndroidJNI {
		// Not a Unity API: the stand-in device's android.os.Build$VERSION.SDK_INT.
		public static int sdkInt = 19;

		// Handles of the classes and fields looked up, by their names.
		static List<string> handles = new List<string> { "" };

		static IntPtr Handle (string name) {
			if (!handles.Contains (name))
				handles.Add (name);
			return handles.IndexOf (name);
		}

		public static IntPtr FindClass (string name) => Handle (name);

		public static IntPtr GetStaticFieldID (IntPtr clazz, string name, string sig) => Handle (handles [(int)clazz] + "." + name);

		public static int GetStaticIntField (IntPtr clazz, IntPtr fieldID) => handles [(int)fieldID] == "android.os.Build$VERSION.SDK_INT" ? sdkInt : 0;

		public static void DeleteLocalRef (IntPtr obj) {}
	}

	public class AndroidJavaObject : IDisposable {
		// Not a Unity API: every call that the bridge received, as class.method(arguments), and each static field read.
		public static List<string> calls = new List<string> ();

		// The class of the object that each call or static field hands back.
		static Dictionary<string, string> returns = new Dictionary<string, string> {
			{ "currentActivity", "android.app.Activity" }, { "getWindow", "android.view.Window" }, { "getDecorView", "android.view.View" } };

		protected string className;

		protected AndroidJavaObject () {}

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			Record ("<init>", args);
		}

		protected AndroidJavaObject Record (string method, object[] args) {
			calls.Add (className + "." + method + (args == null ? "" : "(" + string.Join (", ", args) + ")"));
			return new AndroidJavaObject { className = returns.GetValueOrDefault (method, "java.lang.Object") };
		}

		public void Call (string methodName, params object[] args) {
			Record (methodName, args);
			if (methodName == "runOnUiThread")
				((AndroidJavaRunnable)args [0]) ();
		}

		public T Call<T> (string methodName, params object[] args) => (T)(object)Record (methodName, args);

		public void Dispose () {}

		public override string ToString () => className;
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {
			this.className = className;
		}

		public T GetStatic<T> (string fieldName) => (T)(object)Record (fieldName, null);
	}
}
