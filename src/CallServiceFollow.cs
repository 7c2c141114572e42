using UnityEngine;

public class CallServiceFollow : MonoBehaviour
{
    public Transform target;

    public void SetFollow(Transform t)
    {
        target = t;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps 2 units above and 0.65 behind (−z) the target. target must be set before the first
        // Update.
        transform.position = new Vector3(0,2,-0.65f) + target.position;
    }
}
