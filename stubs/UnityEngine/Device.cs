// Stand-in for UnityEngine's Application, PlayerPrefs, Screen, SystemInfo, Input, Time and Debug (Unity
// engine), as an Android phone player reports them; URLs and browser calls are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, LinuxPlayer, FlashPlayer }

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Unknown }

	public static class Application
	{
		/// <summary>
		/// Fixed to Android here, like levelCount 1 and the empty absoluteURL below, whereas Unity
		/// reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isWebPlayer { get { return false; } }
		public static int levelCount { get { return 1; } }
		public static string absoluteURL { get { return ""; } }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName; }
		}

		// This machine's locale as "xx_YY": the current culture, else LC_ALL/LC_MESSAGES/LANG, else en_US.
		internal static string Locale
		{
			get
			{
				string name = CultureInfo.CurrentUICulture.Name;
				if (!name.Contains("-"))
					name = Environment.GetEnvironmentVariable("LC_ALL") ?? Environment.GetEnvironmentVariable("LC_MESSAGES") ?? Environment.GetEnvironmentVariable("LANG") ?? "";
				name = name.Split('.', '@')[0].Replace('-', '_');
				return name.Length >= 5 && name[2] == '_' ? name : "en_US";
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (Locale.Substring(0, 2))
				{
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					case "tr": return SystemLanguage.Turkish;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void OpenURL(string url) { EngineHost.Print("OpenURL " + url); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			EngineHost.Print("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
		}

		public static void ExternalEval(string script) { EngineHost.Print("ExternalEval " + script); }

		// Scene 1 (the game scene) is not part of this build.
		public static void LoadLevelAdditive(int index) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not in this build."); }
	}

	// Kept in PlayerPrefs.json under persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != File) Reload();
				return values;
			}
		}

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			loadedFrom = File;
			values = System.IO.File.Exists(loadedFrom)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(loadedFrom))
				: new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetFloat(string key, float value) { Set(key, value); }

		public static float GetFloat(string key, float defaultValue = 0)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 640 by 1136 portrait screen, whereas Unity reports the real screen or window
		/// size, which can change at run time.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class SystemInfo
	{
		// Stable for a machine and a data folder.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + EngineHost.PersistentDataPath));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string deviceModel { get { return "Stand-in Android phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}

	public static class Input
	{
		internal static bool pressed, wasPressed, down, up;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is ever down or up here, and its state changes only when BeginFrame runs,
		/// whereas Unity also answers buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void BeginFrame()
		{
			down = pressed && !wasPressed;
			up = !pressed && wasPressed;
			wasPressed = pressed;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	// Logs go to standard error, so the player's screen on standard output stays readable.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
