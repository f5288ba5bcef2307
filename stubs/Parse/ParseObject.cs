// Stands in for the Parse SDK: an object of a class (table) of the Parse service. The service's tables
// are kept in memory; SaveAsync stores a copy of the object's fields, queries hand back fresh copies.
// Tasks finish at once; their continuations run on the thread pool as they would after a network call.
// As in the SDK, an object holding a file that is not saved yet cannot be saved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		// class name -> object id -> saved fields; every read and write holds this lock
		internal static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> Tables =
			new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
		static int lastId;

		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		readonly string className;
		string objectId;

		public ParseObject(string className)
		{
			this.className = className;
		}

		public object this[string key]
		{
			set { lock (Tables) fields[key] = value; }
		}

		public T Get<T>(string key)
		{
			object value;
			lock (Tables)
				if (!fields.TryGetValue(key, out value))
					throw new KeyNotFoundException("No field " + key + " in " + className);
			return (T)value;
		}

		internal bool TryGetValue(string key, out object value)
		{
			return fields.TryGetValue(key, out value);
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		public Task SaveAsync()
		{
			lock (Tables)
			{
				if (fields.Values.Any(v => v is ParseFile && ((ParseFile)v).Url == null))
					return Task.FromException(new InvalidOperationException("Unable to encode an unsaved ParseFile."));
				if (!Tables.ContainsKey(className))
					Tables[className] = new Dictionary<string, Dictionary<string, object>>();
				if (objectId == null)
					objectId = (++lastId).ToString();
				Tables[className][objectId] = new Dictionary<string, object>(fields);
			}
			return Task.CompletedTask;
		}

		// Copies of the saved rows of a class; the caller holds the lock.
		internal static List<ParseObject> Rows(string className)
		{
			if (!Tables.ContainsKey(className))
				return new List<ParseObject>();
			return Tables[className].Select(row =>
			{
				ParseObject po = new ParseObject(className) { objectId = row.Key };
				foreach (KeyValuePair<string, object> f in row.Value)
					po.fields[f.Key] = f.Value;
				return po;
			}).ToList();
		}

		// Empties the service, for the host or a test starting afresh.
		public static void ClearService()
		{
			lock (Tables)
				Tables.Clear();
		}
	}
}
