using UnityEngine;

public static class MainCam
{
	/// <summary>
	/// The scene's main camera.
	/// </summary>
	public static Camera Get()
	{
		return Camera.main;
	}
}
