/*
 * Warns about a missing connection before a race; both continue and escape set the static
 * hasBeenIgnored flag before calling back into MenuController.ContinueFromTrackSelect, which then
 * loads instead of reopening this popup.
 */
using UnityEngine;

public class PopupNoNet : MonoBehaviour, IEscapeBackable {

	public static bool hasBeenIgnored = false;

	// Buttons

	private void CancelAction()
	{
		gameObject.SetActive(false);
	}

	private void ContinueAction()
	{
		hasBeenIgnored = true;
		gameObject.SetActive(false);
		MenuController.instance.ContinueFromTrackSelect();
	}

	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}
	
	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}

	public void EscapeButtonAction()
	{
		ContinueAction();
	}
}
