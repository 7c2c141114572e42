/*
 * Each frame places this UI object three units from its followed target, toward a camera, and in
 * movie mode turns it to face that camera.
 */
using UnityEngine;

public class OrderUIFollow : MonoBehaviour
{
    public Transform target;
    public Transform cameraTarget;
    public bool movieMode;

    public void OnEnable() 
    {
        // The camera is read only on enable, so a later camera change takes effect only after the
        // object is re-enabled.
        cameraTarget = Settings.level.control.currentCameraForUI;
    }

    public void SetFollow(Transform t)
    {
        target = t;
    }
    private void Update()
    {
        Vector3 direction = cameraTarget.position - transform.position;
        direction = direction.normalized;
        transform.position = target.position + (direction * 3f);
        
        if(movieMode)
            transform.LookAt(cameraTarget);

    }
}
