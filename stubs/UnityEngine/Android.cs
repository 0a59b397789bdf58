// Stand-in for UnityEngine's AndroidJavaObject (Unity engine) together with the Java classes of the game's
// Android plug-ins, i.e. the device. Dialogs, notifications, pushes and the store page are printed
// through EngineHost.Print; a dialog's answer comes back later as a SendMessage from the player. The
// backend is reachable when it accepts a connection on 127.0.0.1 at the BACKEND_PORT setting (default
// 8443, where play.sh starts it). The billing plug-in (UnityBindings) has no store here: it answers
// unpaid through the purchase service's failure callbacks and never reports a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		readonly string className;
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		static readonly string[] classes =
		{
			"com.branono.services.deviceinfos.DeviceInfos", "com.branono.library.notification.ParseFunctions",
			"com.branono.library.notification.NotificationFunctions", "com.branono.library.utils.NativeUI",
			"com.branono.library.Appirater", "com.branono.services.inapp.UnityBindings"
		};

		/// <summary>
		/// Unlike Unity, which builds the Java object through JNI and hands args to its
		/// constructor, this stub ignores args and accepts only the class names listed above; any
		/// other name throws AndroidJavaException, as a missing class does on a device.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			if (!classes.Contains(className)) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			this.className = className;
		}

		public void Call(string methodName, params object[] args) { Answer(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
		/// <summary>
		/// CallStatic uses the same Answer table as Call, so a static and an instance method with
		/// the same name give the same result here, whereas Unity calls the Java class's static
		/// method.
		/// </summary>
		public void CallStatic(string methodName, params object[] args) { Answer(methodName, args); }

		static string Text(object arg)
		{
			return arg is Array array ? "[" + string.Join(", ", array.Cast<object>()) + "]" : Convert.ToString(arg);
		}

		object Answer(string method, object[] args)
		{
			string[] a = args.Select(Text).ToArray();
			switch (className.Substring(className.LastIndexOf('.') + 1) + "." + method)
			{
				case "DeviceInfos.getLocale": return Application.Locale;
				case "DeviceInfos.getUserAgent":
					return "Mozilla/5.0 (Linux; Android 4.4.2; " + SystemInfo.deviceModel + ") AppleWebKit/537.36 (KHTML, like Gecko) Mobile Safari/537.36";
				case "DeviceInfos.getConnectionType": return 3;
				case "DeviceInfos.isBranonoReachable": return BackendAccepts();
				case "DeviceInfos.isFacebookReachable": return WWW.IsLoopback("graph.facebook.com");
				case "DeviceInfos.isGoogleReachable": return WWW.IsLoopback("www.google.com");

				case "ParseFunctions.setLogger":
				case "NotificationFunctions.setLogger":
				case "Appirater.setTestMode": return null;
				case "ParseFunctions.setString":
				case "ParseFunctions.setInt":
				case "ParseFunctions.setDate": fields[a[0]] = a[1]; return null;
				case "ParseFunctions.setChannel": fields["channel"] = a[0]; return null;
				case "ParseFunctions.save":
					EngineHost.Print("installation saved: " + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value)));
					return null;
				case "ParseFunctions.sendNotifWhereStringParamEqualsTo":
					EngineHost.Print("push to " + a[0] + "=" + a[1] + ": " + a[2]);
					return null;
				case "NotificationFunctions.sendLocalNotification":
					EngineHost.Print("local notification " + a[5] + " at " + a[1] + ": " + a[2] + " - " + a[0]);
					return null;
				case "NotificationFunctions.cancelLocalNotification":
					EngineHost.Print("local notification " + a[0] + " cancelled");
					return null;

				case "NativeUI.showAlertDialog": EngineHost.Print("alert: " + a[0] + " - " + a[1] + " [" + a[2] + "]"); return null;
				case "NativeUI.showConfirmDialog": EngineHost.Print("confirm: " + a[0] + " - " + a[1] + " [" + a[2] + "] [" + a[3] + "]"); return null;
				case "NativeUI.showSpinner": EngineHost.Print("spinner shown: " + a[0]); return null;
				case "NativeUI.hideSpinner": EngineHost.Print("spinner hidden: " + a[0]); return null;

				case "Appirater.setCustomAlertTitle": fields["title"] = a[0]; return null;
				case "Appirater.setCustomAlertMessage": fields["message"] = a[0]; return null;
				case "Appirater.setCustomAlertTexts":
					string[] keys = { "title", "message", "cancel", "rate", "later" };
					for (int i = 0; i < keys.Length; i++) fields[keys[i]] = a[i];
					return null;
				case "Appirater.showRateDialog":
					EngineHost.Print("rate dialog: " + Field("title") + " - " + Field("message") + " [" + Field("rate") + "] [" + Field("cancel") + "]"
						+ ((bool)args[0] ? " [" + Field("later") + "]" : ""));
					return null;
				case "Appirater.rateApp": EngineHost.Print("store page: rate the app"); return null;

				case "UnityBindings.initialize":
				case "UnityBindings.getProductsInformations":
				case "UnityBindings.purchase":
				case "UnityBindings.consume":
					EngineHost.Print("billing unavailable: " + method + " " + string.Join(" ", a) + " (nothing bought)");
					if (method == "purchase") return SendLater("PurchaseFailed", null);
					return method == "consume" ? SendLater("ConsumeFailed", a[0]) : SendLater("ProductsLoadFailed", null);
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + method + "' in class " + className);
		}

		static bool BackendAccepts()
		{
			int port;
			if (!int.TryParse(Environment.GetEnvironmentVariable("BACKEND_PORT"), out port)) port = 8443;
			try
			{
				using (TcpClient client = new TcpClient())
					return client.ConnectAsync(IPAddress.Loopback, port).Wait(2000) && client.Connected;
			}
			catch (AggregateException) { return false; }
		}

		// As the plug-in's UnitySendMessage: at the next frame, to the object whose script takes the message.
		static object SendLater(string message, string value)
		{
			foreach (Behaviour b in EngineHost.LiveBehaviours(false))
				if (b is MonoBehaviour script && EngineHost.FindMethod(b.GetType(), message, value != null) != null)
					EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = script, method = message, value = value, due = Time.time });
			return null;
		}

		string Field(string key)
		{
			string value;
			return fields.TryGetValue(key, out value) ? value : "";
		}
	}
}
