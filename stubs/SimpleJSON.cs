// Stand-in for the SimpleJSON library: only its namespace is used (a using line).
namespace SimpleJSON
{
	public class JSONNode
	{
	}
}
