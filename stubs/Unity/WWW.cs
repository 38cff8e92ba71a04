// Stand-in for Unity (UnityEngine): WWW, a fetch — http(s) through HttpClient, file:// and Android's jar:file:// from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task fetch;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		byte[] data;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			// Files on disk are read at once; web requests run in the background.
			fetch = url.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? Task.Run(() => Fetch(url, cancel.Token)) : Fetch(url, cancel.Token);
		}

		public string url { get; private set; }
		public bool isDone { get { return fetch.IsCompleted; } }
		/// <summary>Null on success (and while not done); the message of a failure or of an HTTP error status.</summary>
		public string error { get { return isDone ? failure : null; } }
		/// <summary>Throws while not done, as Unity's WWW does.</summary>
		public byte[] bytes
		{
			get
			{
				if (!isDone) throw new UnityException("WWW is not ready downloading yet");
				return data ?? new byte[0];
			}
		}
		public string text
		{
			get
			{
				byte[] b = bytes;
				int bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, bom, b.Length - bom);
			}
		}

		async Task Fetch(string address, CancellationToken token)
		{
			try
			{
				if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (HttpResponseMessage response = await client.GetAsync(address, token))
					{
						data = await response.Content.ReadAsByteArrayAsync(token);
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
					}
				}
				else if (address.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
				{
					// jar:file://<dataPath>!/assets/<path> is <dataPath>/StreamingAssets/<path>
					string rest = address.Substring("jar:file://".Length);
					int assets = rest.IndexOf("!/assets/", StringComparison.Ordinal);
					if (assets < 0) throw new ArgumentException("Not an assets URL: " + address);
					data = File.ReadAllBytes(Path.Combine(rest.Substring(0, assets), "StreamingAssets", Uri.UnescapeDataString(rest.Substring(assets + "!/assets/".Length))));
				}
				else if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					data = File.ReadAllBytes(Uri.UnescapeDataString(address.Substring("file://".Length)));
				}
				else
				{
					failure = "Unsupported URL: " + address;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		/// <summary>Abandons a fetch still running.</summary>
		public void Dispose()
		{
			cancel.Cancel();
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
