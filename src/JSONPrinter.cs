using UnityEngine;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds a readable text dump of a nested string-to-object dictionary for logging. Nested
/// dictionaries recurse with one more tab of indent, and lists print inline.
/// </summary>
public static class JSONPrinter {

	public static string Print(Dictionary<string, object> dictionary)
	{
		return Print(dictionary, string.Empty);
	}

	public static string Print(Dictionary<string, object> dictionary, string indent)
	{
		string output = string.Empty;
		foreach(var keyValuePair in dictionary)
		{
			if (keyValuePair.Value is Dictionary<string, object>)
			{
				
				// The child call receives the deeper indent, and the closing parenthesis uses the
				// parent's indent.
				output += indent + " " + keyValuePair.Key + " => dict(\n" + Print(keyValuePair.Value as Dictionary<string, object>, "\t" + indent)  + indent + ")\n";
				
			}
			else if(keyValuePair.Value is IList)
			{
				output += indent + " " + keyValuePair.Key + " => array(";
				
				IList list = keyValuePair.Value as IList;
				
				if (list.Count > 0)
				{
					// Elements are joined by commas with no spaces, using each element's ToString;
					// for example, [1,2] prints "array(1,2)". Dictionaries inside a list are not
					// expanded.
					for(int i = 0; i < list.Count - 1; i++ ) output += list[i] + ",";
					output += list[list.Count - 1] + ")\n";
				}
				else
				{
					output += ")\n";
				}
				
			}
			else
			{
				// Scalars print as " key => value"; a null value prints as empty text after the
				// arrow.
				output += indent + " " + keyValuePair.Key + " => " + keyValuePair.Value + "\n";
			}
		}
		return output;
	}
}
