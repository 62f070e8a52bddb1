/*
 * Turns this object every frame so that it shares the main camera's rotation and always faces the
 * same way as the camera.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    private Transform t;
    private Transform camTransform;
    
    private void Awake()
    {
        t = transform;
    }

    private void Start()
    {
        // The camera is fetched in Start, so the lookup runs after every object's Awake.
        camTransform = MainCam.Get().transform;
    }

    private void Update()
    {
        // -Vector3.back is forward, so the object looks along the camera's forward axis, using the
        // camera's up vector.
        t.LookAt(t.position + camTransform.rotation * -Vector3.back, camTransform.rotation * Vector3.up);
    }
}
