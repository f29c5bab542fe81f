// Stand-in for the Unity engine's Android Java bridge (AndroidJavaClass/AndroidJavaObject): models only the Java names the game uses; off Android there is no Java VM.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The device the bridge talks to.
	public static class AndroidDeviceStandIn
	{
		public static bool Television;

		static AndroidDeviceStandIn() { Host.Resetting += () => Television = false; }
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		internal static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>
		{
			["com.unity3d.player.UnityPlayer"] = new Dictionary<string, object> { ["currentActivity"] = null },
			["android.content.Context"] = new Dictionary<string, object> { ["UI_MODE_SERVICE"] = "uimode" },
			["android.content.res.Configuration"] = new Dictionary<string, object> { ["UI_MODE_TYPE_TELEVISION"] = 4 },
			["android.content.Intent"] = new Dictionary<string, object>
			{
				["ACTION_SEND"] = "android.intent.action.SEND",
				["EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
				["EXTRA_TITLE"] = "android.intent.extra.TITLE",
				["EXTRA_TEXT"] = "android.intent.extra.TEXT"
			}
		};

		internal readonly string className;
		internal object value;
		internal string action, type;
		internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		/// <summary>
		/// Only android.content.Intent can be constructed here, and only with no arguments. Any
		/// other class or argument list throws a ClassNotFoundException message, whereas Unity's
		/// bridge builds any Java class the VM can find, with the given constructor arguments.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			if (className != "android.content.Intent" || args.Length > 0) throw NoClass(className);
			this.className = className;
		}

		internal AndroidJavaObject(string className, object value, bool bridge)
		{
			this.className = className;
			this.value = value;
		}

		internal static AndroidJavaException NoClass(string name) { return new AndroidJavaException("java.lang.ClassNotFoundException: " + name); }
		AndroidJavaException NoMember(string name) { return new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + name); }

		public T GetStatic<T>(string fieldName)
		{
			if (!statics.TryGetValue(className, out var fields) || !fields.TryGetValue(fieldName, out var v)) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
			if (className == "com.unity3d.player.UnityPlayer") v = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", null, true);
			return Convert<T>(v);
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args)); }

		static T Convert<T>(object v)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && v is string s) return (T)(object)new AndroidJavaObject("java.lang.String", s, true);
			if (typeof(T) == typeof(string) && v is AndroidJavaObject o) return (T)o.value;
			return (T)v;
		}

		static object Arg(object a) { return a is AndroidJavaObject o && o.className == "java.lang.String" ? o.value : a; }

		object Invoke(string methodName, object[] args)
		{
			object[] a = args.Select(Arg).ToArray();
			switch (className + "." + methodName + "/" + a.Length)
			{
				case "com.unity3d.player.UnityPlayerActivity.getSystemService/1":
					return (string)a[0] == "uimode" ? new AndroidJavaObject("android.app.UiModeManager", null, true) : null;
				case "android.app.UiModeManager.getCurrentModeType/0":
					return AndroidDeviceStandIn.Television ? 4 : 1;
				case "android.content.Intent.setAction/1":
					action = (string)a[0];
					return this;
				case "android.content.Intent.setType/1":
					type = (string)a[0];
					return this;
				case "android.content.Intent.putExtra/2":
					extras[(string)a[0]] = a[1] == null ? null : a[1].ToString();
					return this;
				// startActivity launches nothing. It prints the intent's action, type and extras,
				// with each extra key cut to its last dotted part and lowercased, so
				// android.intent.extra.TEXT prints as text=.
				case "com.unity3d.player.UnityPlayerActivity.startActivity/1":
					var intent = (AndroidJavaObject)a[0];
					Host.Print("Share sheet: action=" + intent.action + " type=" + intent.type
						+ string.Concat(intent.extras.Select(e => " " + e.Key.Substring(e.Key.LastIndexOf('.') + 1).ToLowerInvariant() + "=" + e.Value)));
					return null;
			}
			throw NoMember(methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Known(className), null, true) { }

		static string Known(string className)
		{
			if (Application.platform != RuntimePlatform.Android) throw new AndroidJavaException("no Java VM on " + Application.platform);
			if (!statics.ContainsKey(className)) throw NoClass(className);
			return className;
		}
	}
}
