/*
 * Stores its own GameObject in a static field and keeps it alive across scene loads.
 */
using UnityEngine;

public class AdLoader : MonoBehaviour
{
	public static GameObject adLoader;

	
	void Awake()
	{
		adLoader = gameObject;

		DontDestroyOnLoad(adLoader);
	}
}
