// Stands in for the Unity engine: WWW (file:// and http:// through HttpClient, which honours HTTP_PROXY), Caching, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{

	public class WWW : IDisposable
	{
		readonly Task<byte[]> task;
		byte[] data;
		string err;
		bool finished;
		long received, total;
		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Fetch(url, postData, headers);
		}
		internal WWW(string url, byte[] cached, bool fromCache) { this.url = url; task = Task.FromResult(cached); }

		async Task<byte[]> Fetch(string u, byte[] post, Dictionary<string, string> headers)
		{
			Uri uri = new Uri(u);
			if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false);
			HttpRequestMessage req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (post != null) req.Content = new ByteArrayContent(post);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			using (HttpClient client = Client(uri))
			using (HttpResponseMessage res = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
			{
				// Read in pieces so progress tells the share of the announced length received so far.
				Interlocked.Exchange(ref total, res.Content.Headers.ContentLength ?? 0);
				MemoryStream got = new MemoryStream();
				using (Stream s = await res.Content.ReadAsStreamAsync().ConfigureAwait(false))
				{
					byte[] buf = new byte[8192];
					for (int n; (n = await s.ReadAsync(buf, 0, buf.Length).ConfigureAwait(false)) > 0; Interlocked.Exchange(ref received, got.Length))
						got.Write(buf, 0, n);
				}
				byte[] body = got.ToArray();
				Dictionary<string, string> rh = new Dictionary<string, string>();
				foreach (var h in res.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				foreach (var h in res.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				responseHeaders = rh;
				if (!res.IsSuccessStatusCode) throw new HttpRequestException((int)res.StatusCode + " " + res.ReasonPhrase);
				return body;
			}
		}

		// HTTP_PROXY (HTTPS_PROXY for https) read at each request, else HttpClient.DefaultProxy, so a test can point a fixed host
		// at a local listener.
		static HttpClient Client(Uri uri)
		{
			string v = uri.Scheme == "https" ? "HTTPS_PROXY" : "HTTP_PROXY";
			string p = Environment.GetEnvironmentVariable(v) ?? Environment.GetEnvironmentVariable(v.ToLowerInvariant());
			HttpClientHandler h = new HttpClientHandler();
			if (!string.IsNullOrEmpty(p)) h.Proxy = new WebProxy(p);
			return new HttpClient(h) { Timeout = TimeSpan.FromSeconds(30) };
		}

		void Settle()
		{
			if (finished || !task.IsCompleted) return;
			finished = true;
			if (task.IsFaulted) { Exception e = task.Exception.GetBaseException(); err = e.Message; }
			else if (task.IsCanceled) err = "Request timed out";
			else data = task.Result;
		}

		// A coroutine that yields the request waits for it (up to the timeout) before the frame goes on.
		internal bool WaitDone() { try { task.Wait(TimeSpan.FromSeconds(35)); } catch (AggregateException) { } Settle(); return finished; }

		public bool isDone { get { Settle(); return finished; } }
		public float progress { get { long t = Interlocked.Read(ref total); return isDone ? 1f : t > 0 ? (float)Interlocked.Read(ref received) / t : 0f; } }
		public string error { get { Settle(); return err; } }
		public byte[] bytes { get { Settle(); return data ?? new byte[0]; } }
		public string text { get { Settle(); return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public AssetBundle assetBundle { get { Settle(); return data == null ? null : new AssetBundle { bytes = data, name = url }; } }
		public void Dispose() { }

		// Answers from the cache when this url is cached under this version, else downloads and caches it.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			lock (Caching.store) if (Caching.store.TryGetValue(url, out KeyValuePair<int, byte[]> c) && c.Key == version) return new WWW(url, c.Value, true);
			WWW w = new WWW(url);
			w.task.ContinueWith(t => { if (t.Status == TaskStatus.RanToCompletion) lock (Caching.store) Caching.store[url] = new KeyValuePair<int, byte[]>(version, t.Result); });
			return w;
		}
	}

	public static class Caching
	{
		internal static Dictionary<string, KeyValuePair<int, byte[]>> store = new Dictionary<string, KeyValuePair<int, byte[]>>();
		public static bool CleanCache() { lock (store) store.Clear(); return true; }
		public static bool IsVersionCached(string url, int version) { lock (store) return store.TryGetValue(url, out KeyValuePair<int, byte[]> c) && c.Key == version; }
	}

	// Holds the bundle's bytes; assets inside come from the Resources registry under the same names.
	public class AssetBundle : Object
	{
		public byte[] bytes;
		[NonSerialized] bool unloaded;
		public Object Load(string name) { return unloaded ? null : Resources.Load(name); }
		public T LoadAsset<T>(string name) where T : Object { return unloaded ? null : Resources.Load<T>(name); }
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; bytes = null; }
	}
}
