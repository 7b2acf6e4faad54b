// Stand-in for the Unity engine's WWW: written for this project from how the game's scripts call
// it. A real HTTP GET (through the standard HTTP proxy setting, which .NET reads), done in the
// background; a coroutine that yields it resumes on its next frame, once the download is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		readonly Task<byte[]> request;
		string failure;

		public WWW (string url)
		{
			this.url = url;
			request = client.GetByteArrayAsync (url);
		}

		/// <summary>The engine's: a coroutine that yields this waits here, on its next frame, until
		/// the download is done (or fails), so it resumes on that frame.</summary>
		internal void Finish ()
		{
			try {
				request.Wait ();
			} catch (AggregateException) {
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		byte[] Bytes ()
		{
			try {
				return request.Result;
			} catch (AggregateException e) {
				failure = e.InnerException.Message;
				return null;
			}
		}

		public string error {
			get {
				if (!isDone) return null;
				Bytes ();
				return failure;
			}
		}

		public string text {
			get {
				byte[] b = isDone ? Bytes () : null;
				return b == null ? "" : System.Text.Encoding.UTF8.GetString (b);
			}
		}

		/// <summary>A picture named by its URL, with the size its PNG header gives.</summary>
		public Texture2D texture {
			get {
				byte[] b = isDone ? Bytes () : null;
				bool png = b != null && b.Length >= 24 && b [1] == 'P' && b [2] == 'N' && b [3] == 'G';
				return new Texture2D (png ? BigEndian (b, 16) : 8, png ? BigEndian (b, 20) : 8) { name = url };
			}
		}

		static int BigEndian (byte[] b, int at) { return b [at] << 24 | b [at + 1] << 16 | b [at + 2] << 8 | b [at + 3]; }

		public void Dispose () { }
	}
}
