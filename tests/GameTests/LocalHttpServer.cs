using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>A test's own HTTP server on 127.0.0.1 (free port) answering every request with one body and status.</summary>
public sealed class LocalHttpServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly int Port;
	public string Body = "";
	public int Status = 200;
	public int Requests;

	public LocalHttpServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		listener.Start();
		new Thread(Answer) { IsBackground = true }.Start();
	}

	void Answer()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); } catch (Exception) { return; }
			Interlocked.Increment(ref Requests);
			byte[] data = Encoding.UTF8.GetBytes(Body);
			ctx.Response.StatusCode = Status;
			ctx.Response.ContentLength64 = data.Length;
			ctx.Response.OutputStream.Write(data, 0, data.Length);
			ctx.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }

	static readonly Dictionary<string, LocalHttpServer> byHost = new Dictionary<string, LocalHttpServer>();

	/// <summary>Answers every URL of that host name with body, from a server kept for the whole test run.</summary>
	public static void Serve(string hostName, string body)
	{
		LocalHttpServer server;
		if (!byHost.TryGetValue(hostName, out server))
			byHost[hostName] = server = new LocalHttpServer();
		server.Body = body;
		UnityEngine.Host.MapHost(hostName, server.Port);
	}
}
