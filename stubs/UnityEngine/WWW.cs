// Stands in for the Unity engine: WWW (file:// and http:// through HttpClient, which honours HTTP_PROXY), Caching, AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{

	public class WWW
	{
		readonly Task<byte[]> task;
		byte[] data;
		string err;
		bool finished;
		long received, total;

		public WWW(string url) { task = Fetch(url); }
		WWW(byte[] cached) { task = Task.FromResult(cached); }
		WWW(string url, int version) { task = FetchAndCache(url, version); }

		// The download is in the cache by the time it is done.
		async Task<byte[]> FetchAndCache(string url, int version)
		{
			byte[] got = await Fetch(url).ConfigureAwait(false);
			lock (Caching.store) Caching.store[url] = new KeyValuePair<int, byte[]>(version, got);
			return got;
		}

		async Task<byte[]> Fetch(string u)
		{
			Uri uri = new Uri(u);
			if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false);
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
			using (HttpResponseMessage res = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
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
				if (!res.IsSuccessStatusCode) throw new HttpRequestException((int)res.StatusCode + " " + res.ReasonPhrase);
				return got.ToArray();
			}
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
		public AssetBundle assetBundle { get { Settle(); return data == null ? null : new AssetBundle(); } }

		// Answers from the cache when this url is cached under this version, else downloads and caches it.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			lock (Caching.store) if (Caching.store.TryGetValue(url, out KeyValuePair<int, byte[]> c) && c.Key == version) return new WWW(c.Value);
			return new WWW(url, version);
		}
	}

	public static class Caching
	{
		internal static Dictionary<string, KeyValuePair<int, byte[]>> store = new Dictionary<string, KeyValuePair<int, byte[]>>();
		public static bool CleanCache() { lock (store) store.Clear(); return true; }
		public static bool IsVersionCached(string url, int version) { lock (store) return store.TryGetValue(url, out KeyValuePair<int, byte[]> c) && c.Key == version; }
	}

	// A downloaded bundle; nothing here loads assets out of it.
	public class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
