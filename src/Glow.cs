/*
 * Starts the material fully transparent, then uses iTween to ping-pong its alpha between 0 and 1
 * for as long as the object lives, each half taking glowTime/2, so a full cycle lasts glowTime.
 */
using UnityEngine;

public class Glow : MonoBehaviour {

	public float glowTime;
	// Use this for initialization
	void Start () 
	{
		renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0f);
		FadeIn();
	}
	
	void FadeIn()
	{

		// FadeIn and FadeOut name each other as oncomplete callbacks, so renaming either one stops
		// the loop.
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1f, "time", glowTime/2, "oncompletetarget", this.gameObject, "oncomplete", "FadeOut"));
	}

	void FadeOut()
	{

		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "time", glowTime/2, "oncompletetarget", this.gameObject, "oncomplete", "FadeIn"));
	}
}
