using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>A small HTTP server on 127.0.0.1 that stands in for the game's web addresses (the --web setting).</summary>
public sealed class TestWeb : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	// The server answers on its own thread while a test reads and adds, so both are concurrent.
	public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
	public readonly ConcurrentQueue<string> Asked = new ConcurrentQueue<string>();
	public string Address { get; private set; }

	public TestWeb()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Address = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Address + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Add(string path, string text) { Files[path] = Encoding.UTF8.GetBytes(text); }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
			string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
			Asked.Enqueue(path);
			byte[] body;
			c.Response.StatusCode = Files.TryGetValue(path, out body) ? 200 : 404;
			if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	public void Dispose() { listener.Stop(); listener.Close(); }
}
