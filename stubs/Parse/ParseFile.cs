// Stands in for the Parse SDK: a file kept by the Parse service. Saving stores its bytes in the
// service's file folder on this machine on the thread pool, as an upload would, and then gives it a
// file:// Url that WWW can fetch.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseFile
	{
		static readonly string folder = Path.Combine(Path.GetTempPath(), "parse-files-" + Environment.ProcessId);
		static int lastId;

		readonly string name;
		readonly byte[] data;
		public Uri Url { get; private set; }

		public ParseFile(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public Task SaveAsync()
		{
			return Task.Run(() =>
			{
				Directory.CreateDirectory(folder);
				string path = Path.Combine(folder, Interlocked.Increment(ref lastId) + "-" + name);
				File.WriteAllBytes(path, data ?? new byte[0]);
				Url = new Uri(path);
			});
		}
	}
}
