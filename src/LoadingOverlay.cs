using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Blank overlay kept 0.3 s before a level load and over it until it is destroyed.
/// </summary>
public class LoadingOverlay : MonoBehaviour
{
	public static LoadingOverlay instance;

	public bool isLoading;

	/// <summary>
	/// Creates the overlay if needed and runs onFaded after 0.3 s.
	/// </summary>
	public static void FadeIn(Action onFaded)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("LoadingOverlay");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<LoadingOverlay>();
		}
		instance.isLoading = true;
		instance.StartCoroutine(instance.Fade(onFaded));
	}

	IEnumerator Fade(Action onFaded)
	{
		for (float time = 0f; time < 0.3f; time += Time.deltaTime)
		{
			yield return null;
		}
		onFaded();
	}

	public void DestroyOverlay()
	{
		isLoading = false;
		Destroy(gameObject);
		instance = null;
	}
}
