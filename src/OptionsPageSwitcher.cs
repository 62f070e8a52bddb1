/*
 * Switches the options screen between a sound tab and a controls tab, showing one page,
 * highlighting its label and checkbox, and turning the other black with the off checkbox.
 */
using UnityEngine;

public class OptionsPageSwitcher : MonoBehaviour {
	
	//Colors to turn text different color and choose right checkbox
	public Material checkboxOnMat;
	public Material checkboxOffMat;

	private Color selectedTextColor;

	public TextMesh soundPageLabel;
	public Renderer soundPageCheckbox;
	public GameObject soundPage;

	public TextMesh controlsPageLabel;
	public Renderer controlsPageCheckbox;
	public GameObject controlsPage;

	private void Awake()
	{
		// The sound label's authored color is read before any switch, since SwitchToControlsPage
		// later sets that label to black.
		selectedTextColor = soundPageLabel.color;
		SwitchToSoundPage();
	}
	
	private void SwitchToSoundPage()
	{
		soundPageLabel.color = selectedTextColor;
		soundPageCheckbox.material = checkboxOnMat;
		soundPage.SetActive(true);
		
		controlsPageLabel.color = Color.black;
		controlsPageCheckbox.material = checkboxOffMat;
		controlsPage.SetActive(false);

	}
	
	private void SwitchToControlsPage()
	{
		controlsPageLabel.color = selectedTextColor;
		controlsPageCheckbox.material = checkboxOnMat;
		controlsPage.SetActive(true);
		
		soundPageLabel.color = Color.black;
		soundPageCheckbox.material = checkboxOffMat;
		soundPage.SetActive(false);
	}
}
