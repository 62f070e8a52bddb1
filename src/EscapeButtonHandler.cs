/*
 * Routes each Escape press to the most recently registered IEscapeBackable and quits the
 * application when none are registered. Init must run before any press is handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EscapeButtonHandler 
{
	public static List<IEscapeBackable> backStack = new List<IEscapeBackable>();

	public static void Init()
	{
		EscapeButtonListener.Create();
		EscapeButtonListener.EscapeEvent += EscapePressed;
	}
	
	private static void EscapePressed()
	{		
		if(backStack.Count > 0)
		{
			int index = backStack.Count - 1;

			backStack[index].EscapeButtonAction();
		}
		else
		{
			Application.Quit();
		}
	}
	
	public static void Register(IEscapeBackable item)
	{
		// Duplicates are allowed, and Deregister removes only the first match.
		backStack.Add(item);
	}
	
	public static void Deregister(IEscapeBackable item)
	{
		if(backStack.Contains(item))
		{		
			backStack.Remove(item);
		}
	}
	
	public static void Reset()
	{
		backStack.Clear();
	}
}
