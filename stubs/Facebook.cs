// Stand-in for the Facebook SDK for Unity: Init answers at once, and app events are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
}

public static class FB {
	public static bool IsInitialized { get; private set; }

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null) {
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	/// <summary>
	/// Empty here, whereas the SDK's ActivateApp logs an app activation event.
	/// </summary>
	public static void ActivateApp() {}

	public static class AppEvents {
		public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
			Console.WriteLine("FB " + logEvent + " " + string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
		}
	}
}

public static class AppEventName {
	public const string ActivatedApp = "fb_mobile_activate_app";
}
