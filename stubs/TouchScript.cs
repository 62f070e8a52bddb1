// Stand-in for the TouchScript library: only its namespace is used (a using line).
namespace TouchScript
{
	/// <summary>
	/// Empty placeholder type: the namespace exists so the using directive compiles.
	/// </summary>
	public class TouchManager
	{
	}
}
