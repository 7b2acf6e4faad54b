// Stand-in for the shop's content server (www.shop-content.example), which can't be had: written
// for this project. It answers proxy-style HTTP GETs (absolute URLs, as .NET sends them when the
// standard HTTP proxy variable HTTP_PROXY points here) for that host with the files of its folder
// (ShopContent/: the news date and links, the item pictures and their links, plain data made for
// it); "/" answers index.html, other hosts 502. The tests start it in-process; by hand:
//     dotnet run --project stubs/ShopServer [PORT]        (8090 unless given)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class ShopServer : IDisposable
{
	public const string ContentHost = "www.shop-content.example";
	readonly TcpListener listener;
	readonly string folder;

	/// <summary>Serves the folder (ShopContent beside the program unless given) on that local port.</summary>
	public ShopServer (int port, string folder = null)
	{
		this.folder = Path.GetFullPath (folder ?? Path.Combine (AppContext.BaseDirectory, "ShopContent"));
		listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		Task.Run (Accept);
	}

	public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	async Task Accept ()
	{
		while (true) {
			TcpClient client;
			try {
				client = await listener.AcceptTcpClientAsync ();
			} catch (Exception) {
				return;
			}
			_ = Task.Run (() => Answer (client));
		}
	}

	void Answer (TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream ()) {
			try {
				StreamReader reader = new StreamReader (stream, Encoding.ASCII);
				string[] request = (reader.ReadLine () ?? "").Split (' ');
				for (string header = reader.ReadLine (); !string.IsNullOrEmpty (header); header = reader.ReadLine ()) { }
				Uri url;
				int status = 404;
				byte[] body = Encoding.ASCII.GetBytes ("not found");
				if (request.Length < 3 || request [0] != "GET" || !Uri.TryCreate (request [1], UriKind.Absolute, out url) || url.Host != ContentHost) {
					status = 502;
					body = Encoding.ASCII.GetBytes ("only GET http://" + ContentHost + "/... is served here");
				} else {
					string file = Path.GetFullPath (Path.Combine (folder, url.AbsolutePath == "/" ? "index.html" : Uri.UnescapeDataString (url.AbsolutePath.TrimStart ('/'))));
					if (file.StartsWith (folder + Path.DirectorySeparatorChar) && File.Exists (file)) {
						status = 200;
						body = File.ReadAllBytes (file);
					}
				}
				string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Gateway")
					+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write (Encoding.ASCII.GetBytes (head));
				stream.Write (body);
			} catch (IOException) {
			}
		}
	}

	public void Dispose () { listener.Stop (); }

	public static void Main (string[] args)
	{
		ShopServer server = new ShopServer (args.Length > 0 ? int.Parse (args [0]) : 8090);
		Console.WriteLine ("Serving " + server.folder + " as http://" + ContentHost + "/; start the game with HTTP_PROXY=http://127.0.0.1:" + server.port);
		Thread.Sleep (Timeout.Infinite);
	}
}
