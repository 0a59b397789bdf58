// Stand-in for the game's backend (AppCenter REST + Insights beacon): starts it on 127.0.0.1.
// Usage: dotnet run --project stubs/Server -- [--port 8443] [--data DIR]; the BACKEND_PORT variable also sets the port.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

int port = int.TryParse(Environment.GetEnvironmentVariable("BACKEND_PORT"), out int p) ? p : 8443;
string dataDir = null;
for (int i = 0; i + 1 < args.Length; i++)
{
	if (args[i] == "--port") port = int.Parse(args[i + 1]);
	if (args[i] == "--data") dataDir = args[i + 1];
}

WebApplication app = Server.BackendServer.Start(port, dataDir);
Console.WriteLine("backend stand-in listening on https://127.0.0.1:" + port);
app.WaitForShutdown();
