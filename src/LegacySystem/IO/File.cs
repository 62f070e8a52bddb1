/*
 * Declares an empty File class in the LegacySystem.IO namespace, which AdColonyInstantVideo
 * imports.
 */
using System.IO;

namespace LegacySystem.IO
{
	public class File
	{
	}

}
