using UnityEngine;

/// <summary>
/// Hides the popup by deactivating its GameObject; the object stays in the scene and can be shown
/// again.
/// </summary>
public class PopupNoNetGeneral : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive (false);
    }
}
