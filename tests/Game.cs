// Boots the game as the player does: the backend stand-in in-process on a free port (BACKEND_PORT), a temporary
// persistentDataPath, scene 0, then frames. Helpers for clicks, labels and the context.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class Game : IDisposable
	{
		public readonly string DataPath;
		public readonly StringWriter Output = new StringWriter();
		public Main Main { get; private set; }
		private WebApplication server;

		public Game(bool boot = true, string dataPath = null)
		{
			DataPath = dataPath ?? Directory.CreateTempSubdirectory("quatelio-test").FullName;
			EngineHost.Reset();
			EngineHost.PersistentDataPath = DataPath;
			EngineHost.Reset();
			EngineHost.Out = Output;
			Server.BackendServer.Requests.Clear();
			Server.BackendServer.InsightsEvents.Clear();
			int port = FreePort();
			server = Server.BackendServer.Start(port);
			Environment.SetEnvironmentVariable("BACKEND_PORT", port.ToString());
			Config.Instance.AppCenterUrl = "127.0.0.1:" + port;
			Config.Instance.InsightsUrl = "127.0.0.1:" + port + "/insights";
			if (boot)
				Boot();
		}

		// Scene 0, then (unless told not to) frames until nothing is pending.
		public void Boot(bool frames = true)
		{
			Main = Player.SceneZero.Build();
			if (frames)
				EngineHost.RunUntilIdle();
		}

		// Stops the player and starts it again on the same data folder.
		public void Restart()
		{
			EngineHost.Reset();
			Boot();
		}

		public void Click(string name)
		{
			Assert.NotNull(Player.Commands.Find(name));
			Player.Commands.Click(name);
			EngineHost.RunUntilIdle();
		}

		public string Screen => Player.Commands.Screen();

		public string Label(string path)
		{
			GameObject go = Player.Commands.Find(path);
			Assert.NotNull(go);
			return go.GetComponent<UILabel>().text;
		}

		// The view currently shown: the first child of the context view that is not the bottom popup.
		public string View => Main.transform.Cast<Transform>().Select(t => t.name).First(n => n != "BottomPopup").Replace("(Clone)", "");

		public string BottomPopup
		{
			get
			{
				Transform popup = Main.transform.Find("BottomPopup");
				return popup == null ? null : popup.GetComponent<RankingView>() != null ? "RankingView" : "FacebookConnect";
			}
		}

		// An instance bound in the context, as its commands get it injected.
		public T Get<T>(object name = null)
		{
			MethodInfo getInstance = typeof(InjectionBinder).GetMethod("GetInstance", BindingFlags.Instance | BindingFlags.NonPublic);
			return (T)getInstance.Invoke(Main.context.injectionBinder, new object[] { typeof(T), name });
		}

		public void Dispatch(object type, object data = null)
		{
			Get<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).Dispatch(type, data);
			EngineHost.RunUntilIdle();
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			EngineHost.Reset();
			EngineHost.Out = Console.Out;
			server.StopAsync().Wait();
			Directory.Delete(DataPath, true);
		}
	}
}
