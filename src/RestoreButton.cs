/*
 * A store button that deactivates itself in Start, so it stays hidden unless something reactivates
 * it.
 */
using UnityEngine;

public class RestoreButton : ButtonWithSound {

	private void Start()
	{
		gameObject.SetActive(false);
	}
}
