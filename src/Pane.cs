/*
 * Base for menu panes that MenuController.SwitchToPane shows and hides; subclasses may override
 * each virtual member.
 */
using UnityEngine;

public class Pane : MonoBehaviour
{
	public virtual void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
	
	public virtual bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public virtual void CancelButtonAction()
	{

	}
}
