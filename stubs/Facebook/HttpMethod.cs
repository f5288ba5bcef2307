// Stands in for the Facebook SDK: the HTTP verb of a graph call.
namespace Facebook
{
	public enum HttpMethod { GET, POST }
}
