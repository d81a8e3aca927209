// A plain stand-in of the game's product-ID server: HTTP on 127.0.0.1. A POST gets the IDs of a
// text file, one a line, base64-encoded three times as the game reads them. The port is a
// setting: PRODUCT_SERVER_PORT, 8642 when unset.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class ProductServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string idsFile;

	public static int Port => int.TryParse(Environment.GetEnvironmentVariable("PRODUCT_SERVER_PORT"), out int port) ? port : 8642;
	public string Url { get; }

	public ProductServer(string idsFile, int port)
	{
		this.idsFile = idsFile;
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (HttpListenerException)
			{
				return;
			}
			string reply = "";
			if (context.Request.HttpMethod == "POST")
				reply = string.Join("\n", File.ReadAllLines(idsFile).Select(id => id.Trim()).Where(id => id.Length > 0));
			else
				context.Response.StatusCode = 405;
			for (int i = 0; i < 3 && reply.Length > 0; i++)
				reply = Convert.ToBase64String(Encoding.UTF8.GetBytes(reply));
			byte[] body = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
