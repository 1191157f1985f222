// Stand-in for the Unity engine's Android bridge: there is no device, so each static call is recorded
// (class, method, arguments) where a run or a test can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string[]> staticCalls = new List<string[]>();
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			List<string> call = new List<string> { className, methodName };
			foreach (object arg in args) call.Add(arg + "");
			staticCalls.Add(call.ToArray());
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}
