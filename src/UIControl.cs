using UnityEngine;

/// <summary>
/// The race scene's on-screen texts.
/// </summary>
public class UIControl : MonoBehaviour
{
	public static UIControl instance;

	public TextMesh timeDisplay;

	void Awake()
	{
		instance = this;
	}
}
