using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers used across the game.
/// </summary>
public static class Extensions
{
	public static void SetLocalPositionX(this Transform transform, float x)
	{
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}

	public static T GetRandom<T>(this T[] array)
	{
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

	/// <summary>
	/// Removes and returns a random item.
	/// </summary>
	public static T PopRandom<T>(this List<T> list)
	{
		return list.Pop(UnityEngine.Random.Range(0, list.Count));
	}

	/// <summary>
	/// Removes and returns the item at index.
	/// </summary>
	public static T Pop<T>(this List<T> list, int index)
	{
		T item = list[index];
		list.RemoveAt(index);
		return item;
	}

	/// <summary>
	/// Cancels pending invokes of the method, then invokes it by name after delay.
	/// </summary>
	public static void Reinvoke(this MonoBehaviour behaviour, Action action, float delay)
	{
		behaviour.CancelInvoke(action.Method.Name);
		behaviour.Invoke(action.Method.Name, delay);
	}

	public static void StartCoroutine(this MonoBehaviour behaviour, Func<IEnumerator> routine)
	{
		behaviour.StartCoroutine(routine());
	}
}
