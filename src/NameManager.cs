/*
 * Makes random opponent names: Init loads a newline-split text resource, GetRandomName picks one
 * not among the last five picks, and DecorateName adds random casing, a number and symmetric
 * decorators.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NameManager
{
	/// <summary>
	/// Null until Init runs, so GetRandomName needs Init first.
	/// </summary>
	private static string[] baseNames;
	private static string[] xxDecorators = {"xXx","Xx","xX","x","X"};
	private static string[] ooDecorators = {"oOo","Oo","oO","o","O"};
	
	private static Queue<string> lastUsedNames = new Queue<string>();


	public static void Init ()
	{
		baseNames = (Resources.Load("Common/Text/names") as TextAsset).text.Split('\n');
	}
	
	public static string[] GetRandomNames(int count)
	{
		string[] ret = new string[count];
		for(int i = 0; i < count; ++i)
		{
			ret[i] = GetRandomName();
		}
		return ret;
	}
	
	public static string GetRandomName()
	{
		string str;
		do
		{
			str = baseNames.GetRandom();
		}
		while(lastUsedNames.Contains(str) && lastUsedNames.Count < baseNames.Length);
		
		// Save the last 5 names
		lastUsedNames.Enqueue(str);
		if(lastUsedNames.Count > 5)
		{
			lastUsedNames.Dequeue ();
		}
		return DecorateName(str);
	}
	
	public static string DecorateName(string name)
	{
		StringBuilder sb = new StringBuilder();
		// Sloppy Case
		if(Random.Range(0, 10) == 0)
		{
			char[] chars = name.ToCharArray();
			for(int i = 0; i < chars.Length; ++i)
			{
				if(Random.Range(0,2) == 0)
				{
					sb.Append(char.ToUpper(chars[i]));
				}
				else
				{
					sb.Append(chars[i]);
				}
			}
		}
		// Caps first or last letter
		else if(Random.Range(0, 3) == 0)
		{
			sb.Append(name);
			if(Random.Range(0,2) == 0)
			{
				sb[0] = char.ToUpper(sb[0]);
			}
			else
			{
				sb[sb.Length - 1] = char.ToUpper(sb[sb.Length - 1]);
			}
		}
		// Normal name
		else
		{
			sb.Append(name);
		}
		// Date?
		if(Random.Range(0, 8) == 0)
		{
			// Integer Random.Range excludes its maximum, so the number is 1 through 2013.
			sb.Append(Random.Range(1, 2014));
		}
		// Make 1337? Probably not.
		if(Random.Range(0, 10) == 0)
		{
			// Presents!
			string decorator;
			// One decorated name in 4 uses the o set, the rest the x set; the same string goes on
			// both ends, e.g. "xXname xX" without the space.
			if(Random.Range(0, 4) == 0)
			{
				decorator = ooDecorators.GetRandom();
			}
			else
			{
				decorator = xxDecorators.GetRandom();
			}
			sb.Insert(0, decorator).Append(decorator);
		}
		return sb.ToString();
	}
}
