// Stand-in for the game's purchase verification server: a real HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class VerificationServer : IDisposable
{
	const string path = "/inapp/index.php/api/inapp/verify";

	// Set by a test: true answers "001" (verified), false refuses with "002".
	public volatile bool accepting;
	// Each POST body received; lock the list to read it while requests may still come.
	public List<string> requests = new List<string>();
	public string url;

	HttpListener listener;
	Task serving;

	public void Start()
	{
		if (listener != null) throw new InvalidOperationException("VerificationServer already started");
		// A free port is picked by the system, then taken by the listener; another process may win it in between.
		for (int attempt = 0; listener == null; attempt++)
		{
			int port = freePort();
			HttpListener candidate = new HttpListener();
			candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try
			{
				candidate.Start();
			}
			catch (HttpListenerException)
			{
				candidate.Close();
				if (attempt == 4) throw;
				continue;
			}
			listener = candidate;
			url = "http://127.0.0.1:" + port + path;
		}
		serving = serve(listener);
	}

	static int freePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	async Task serve(HttpListener on)
	{
		while (on.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await on.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				answer(context);
			}
			catch (Exception)
			{
				// The client went away; the server goes on.
			}
		}
	}

	void answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		HttpListenerResponse response = context.Response;
		string reply;
		if (request.Url.AbsolutePath != path)
		{
			response.StatusCode = 404;
			reply = "{\"error\":\"not found\"}";
		}
		else if (request.HttpMethod != "POST")
		{
			response.StatusCode = 405;
			reply = "{\"error\":\"POST only\"}";
		}
		else
		{
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			lock (requests) requests.Add(body);
			reply = accepting ? "{\"status_code\":\"001\"}" : "{\"status_code\":\"002\"}";
		}
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		response.ContentType = "application/json";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}

	public void Dispose()
	{
		if (listener == null) return;
		listener.Close();
		try
		{
			serving.Wait(1000);
		}
		catch (AggregateException)
		{
		}
		listener = null;
	}
}
