// Stand-in for the Android side (UnityEngine: AndroidJavaClass, AndroidJavaObject; the game's Java
// activity), a device: written from the game's calls. Each call is handed to StandIn.Engine.onDevice
// (the host prints it). The activity's answers that come back to the game go, as on the device, through
// UnitySendMessage to the object named NativeConnect, on the next frame: a video ad is loaded and
// completes; a purchase answers unpaid.
using System;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Engine.onDevice(className + "." + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a)).ToArray()) + ")");
			switch (methodName) {
			case "unityCallIsLoadedVideoAd":
				Engine.sendMessage("NativeConnect", "isLoadedVideoAd", "True");
				break;
			case "unityCallShowVideoAd":
				Engine.sendMessage("NativeConnect", "completeVideoAd", "True");
				break;
			case "unityCallBuyItem":
				Engine.sendMessage("NativeConnect", "failedPurchaseItem", "");
				break;
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName == "currentActivity" ? "activity" : className + "." + fieldName);
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
	}
}
