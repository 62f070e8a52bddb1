using UnityEngine;

public class CarShadowProjector : MonoBehaviour
{
	/// <summary>
	/// A blank "Shadow" object under the car, scaled to size.
	/// </summary>
	public static CarShadowProjector CreateFor(Transform car, float size)
	{
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.parent = car;
		shadow.transform.localPosition = Vector3.zero;
		shadow.transform.localScale = new Vector3(size, size, size);
		return shadow.AddComponent<CarShadowProjector>();
	}
}
