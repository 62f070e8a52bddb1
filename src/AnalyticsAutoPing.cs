/*
 * Sends an analytics event every pingInterval seconds of frame time, with the interval written
 * into the event label.
 */
using UnityEngine;

public class AnalyticsAutoPing : MonoBehaviour
{
	float timepassed;
	public float pingInterval = 5f;

	void Update () {
		timepassed += Time.deltaTime;
		if(timepassed>pingInterval)
		{
			// Resetting to zero rather than subtracting throws away the overshoot, so each gap
			// runs slightly longer than pingInterval.
			timepassed = 0;
			Analytics.gua.sendEventHit("AutoPing", "autoHit_"+pingInterval+"s");
		}
	}
}
