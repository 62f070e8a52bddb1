/*
 * Shows how many training races remain, e.g. 2 gives "2 training\nrace left!", and hides itself at
 * zero.
 */
using UnityEngine;

public class TrainingRaceCountDisplay : MonoBehaviour {

	private void Awake()
	{
		if(PlayerData.trainingRaces > 0)
		{
			gameObject.GetComponent<TextMesh>().text = PlayerData.trainingRaces + " training\nrace left!";
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
