/*
 * Creates one persistent listener object, except on iPhone, that fires the static EscapeEvent on
 * each frame the Escape key goes down.
 */
using UnityEngine;

public class EscapeButtonListener : MonoBehaviour
{
	public static event EventExtensions.EventDelegate EscapeEvent;
		
	public static bool created;
	
	public static void Create()
	{
		if (!created && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			var go = new GameObject("EscapeListener")
				{
					transform = { parent = PersistentAnchor.Get() }	
				};

			go.AddComponent<EscapeButtonListener>();
			created = true;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EventExtensions.EventExtensions.Fire(EscapeEvent);
		}
	}
}
