// Stand-in for the TouchScript library: only its namespace is used (a using line).
namespace TouchScript
{
	public class TouchManager
	{
	}
}
