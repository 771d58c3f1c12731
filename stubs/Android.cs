// Stand-in for Unity's Android bridge: prints each Java call with its arguments.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (!(this is AndroidJavaClass)) Console.WriteLine("Android new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args) {
			Call<object>(methodName, args);
		}

		/// <summary>
		/// Nothing reaches Java: each call is only printed and returns default(T), whereas Unity's
		/// returns the Java method's result.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) {
			Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(T);
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}

		public T GetStatic<T>(string fieldName) {
			object field = typeof(T) == typeof(string) ? className + "." + fieldName : new AndroidJavaClass(className + "." + fieldName);
			return (T)field;
		}
	}
}
