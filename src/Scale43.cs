/*
 * Applies the inspector's uniform scale to this object only on 4:3 screens.
 */
using UnityEngine;

public class Scale43 : MonoBehaviour
{
	public float scale;

	void Awake()
	{
		if(Device.ScreenAspect == ScreenRatio.Ratio43)
		{
			transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
