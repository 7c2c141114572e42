using UnityEngine;
public class CameraLookAt : MonoBehaviour
{
    Control control;
    public int followPlayerNro = 0;

    Transform followThis;
    // Use this for initialization
    void Start()
    {
        control = Camera.main.GetComponent<Control>();
        // The followed transform is captured once. players[followPlayerNro] must exist at Start.
        followThis = control.players[followPlayerNro].transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(followThis);
    }
}
