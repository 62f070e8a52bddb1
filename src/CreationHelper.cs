using UnityEngine;

/// <summary>
/// Spawns prefabs and script objects under a parent.
/// </summary>
public static class CreationHelper
{
	/// <summary>
	/// Loads the prefab at a Resources path and spawns it.
	/// </summary>
	public static T SpawnLocal<T>(string resourcePath, Transform parent, Vector3 localPosition) where T : Component
	{
		return SpawnLocal<T>(Resources.Load(resourcePath) as GameObject, parent, localPosition);
	}

	/// <summary>
	/// Clones the prefab under parent at localPosition and returns its T component.
	/// </summary>
	public static T SpawnLocal<T>(GameObject prefab, Transform parent, Vector3 localPosition) where T : Component
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// A new object named after T, under parent, carrying a T.
	/// </summary>
	public static T SpawnScriptInstance<T>(Transform parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}
}
