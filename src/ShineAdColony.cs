/*
 * Sweeps the shader's _Progress from 1.4 toward 0 over shineTime, sets it to -0.4, then restarts
 * after 3 s unless stop is set.
 */
using UnityEngine;
using System.Collections;

public class ShineAdColony : MonoBehaviour
{
	public float shineTime;
	public bool stop = false;
	public bool started = false;

	private float val;
	
	public void StartShining()
	{
		StartCoroutine("StartShiningCoroutine");
		if (!started) started = true;
	}
	
	public void StopShining()
	{
		// Cancels the pending 3 s restart as well as any sweep in progress.
		CancelInvoke("StartShining");
		StopAllCoroutines();
	}
	
	IEnumerator StartShiningCoroutine()
	{
		float timePassed = 0f;
		while (timePassed < shineTime)
		{
			// For example, with shineTime 2 and 0.5 s passed: 1.4 - 0.25*1.4 = 1.05.
			val = 1.4f - ((timePassed / shineTime) * 1.4f);
			renderer.material.SetFloat("_Progress", val);
			
			timePassed += Time.deltaTime;
			
			yield return null;
		}
		renderer.material.SetFloat("_Progress", -0.4f);
		if (!stop) Invoke("StartShining", 3f);
	}
}
