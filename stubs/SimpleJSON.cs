// Stand-in for the SimpleJSON library: only its namespace is used (a using line).
namespace SimpleJSON
{
	/// <summary>
	/// Empty placeholder type: the namespace exists so the using directive compiles.
	/// </summary>
	public class JSONNode
	{
	}
}
