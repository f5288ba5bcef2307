// Stands in for the Parse SDK: a query over one class of the in-memory Parse service. As in the
// SDK, a query does not change: each condition returns a new query with that condition added.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		List<KeyValuePair<string, object>> equals = new List<KeyValuePair<string, object>>();
		string descendingKey;
		/// <summary>
		/// Unset, every row is returned here; the Parse service caps a find at 100 rows.
		/// </summary>
		int limit = -1;

		public ParseQuery(string className)
		{
			this.className = className;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			ParseQuery<T> q = Copy();
			q.equals.Add(new KeyValuePair<string, object>(key, value));
			return q;
		}

		public ParseQuery<T> OrderByDescending(string key)
		{
			ParseQuery<T> q = Copy();
			q.descendingKey = key;
			return q;
		}

		public ParseQuery<T> Limit(int count)
		{
			ParseQuery<T> q = Copy();
			q.limit = count;
			return q;
		}

		ParseQuery<T> Copy()
		{
			ParseQuery<T> q = (ParseQuery<T>)MemberwiseClone();
			q.equals = new List<KeyValuePair<string, object>>(equals);
			return q;
		}

		public Task<int> CountAsync()
		{
			return Task.FromResult(Matches().Count);
		}

		public Task<T> FirstAsync()
		{
			// No match gives null here; the Parse SDK's FirstAsync throws a ParseException
			// instead.
			return Task.FromResult(Matches().FirstOrDefault());
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(Matches());
		}

		List<T> Matches()
		{
			lock (ParseObject.Tables)
			{
				IEnumerable<ParseObject> rows = ParseObject.Rows(className).Where(po => equals.All(c => Equals(Field(po, c.Key), c.Value)));
				if (descendingKey != null)
					rows = rows.OrderByDescending(po => Field(po, descendingKey), Comparer<object>.Default);
				if (limit >= 0)
					rows = rows.Take(limit);
				return rows.Cast<T>().ToList();
			}
		}

		static object Field(ParseObject po, string key)
		{
			object value;
			return po.TryGetValue(key, out value) ? value : null;
		}
	}
}
