// The host's part of the player: builds scene 0 as Unity would load it, then runs the engine's
// frames and applies console commands between them (see README).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class SceneZero
	{
		// Scene 0: the navigation camera as its own root object, and the object carrying Main
		// with its NavigationCamera field set before Main.Awake runs.
		public static Main Build()
		{
			GameObject camera = new GameObject("NavigationCamera");
			camera.tag = "MainCamera";
			Camera navigationCamera = camera.AddComponent<Camera>();

			GameObject root = new GameObject("Main");
			root.SetActive(false);
			Main main = root.AddComponent<Main>();
			main.NavigationCamera = navigationCamera;
			root.SetActive(true);
			return main;
		}
	}

	public static class Commands
	{
		// Applies one console line; returns false on quit.
		public static bool Apply(string line)
		{
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			switch (words[0])
			{
				case "click":
					Click(line.Trim().Substring(6).Trim());
					break;
				case "wait":
					EngineHost.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "send":
					Send(words[1], words[2], words.Length > 3 ? words[3] : null);
					break;
				case "pause":
				case "resume":
					EngineHost.ApplicationPause(words[0] == "pause");
					break;
				case "screen":
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
			EngineHost.RunUntilIdle();
			return true;
		}

		// NGUI's input for a tap: press, release, click, sent to the active object of that name or path.
		public static void Click(string name)
		{
			GameObject target = Find(name);
			if (target == null)
			{
				Console.WriteLine("no active object named " + name);
				return;
			}
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		// What a native plug-in's UnitySendMessage does.
		public static void Send(string objectName, string method, string argument)
		{
			GameObject target = GameObject.Find(objectName);
			if (target == null)
				Console.WriteLine("no object named " + objectName);
			else if (argument == null)
				target.SendMessage(method);
			else
				target.SendMessage(method, argument);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject root in EngineHost.RootObjects)
			{
				GameObject found = Find(root.transform, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject Find(Transform parent, string name)
		{
			if (!parent.gameObject.activeInHierarchy)
				return null;
			Transform path = name.Contains("/") ? parent.Find(name) : null;
			if (path != null && path.gameObject.activeInHierarchy)
				return path.gameObject;
			if (parent.name == name)
				return parent.gameObject;
			foreach (Transform child in parent)
			{
				GameObject found = Find(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		// The active objects under the context view, indented, with each label's text, texture and sprite.
		public static string Screen()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject root in EngineHost.RootObjects)
				if (root.GetComponent<Main>() != null)
					Print(root.transform, 0, text);
			return text.ToString();
		}

		private static void Print(Transform node, int depth, StringBuilder text)
		{
			if (!node.gameObject.activeSelf)
				return;
			text.Append(new string(' ', depth * 2)).Append(node.name);
			foreach (UILabel label in node.GetComponents<UILabel>())
				text.Append(" \"").Append(label.text).Append('"');
			foreach (UISprite sprite in node.GetComponents<UISprite>())
				text.Append(string.IsNullOrEmpty(sprite.spriteName) ? " [sprite]" : " [sprite " + sprite.spriteName + "]");
			foreach (UITexture texture in node.GetComponents<UITexture>())
				text.Append(texture.mainTexture == null ? " [texture]" : " [texture " + texture.mainTexture.width + "x" + texture.mainTexture.height + "]");
			text.AppendLine();
			foreach (Transform child in node)
				Print(child, depth + 1, text);
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			SceneZero.Build();
			EngineHost.RunUntilIdle();
			Console.Write(Commands.Screen());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Commands.Apply(line))
					break;
				Console.Write(Commands.Screen());
			}
		}
	}
}
