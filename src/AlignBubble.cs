using UnityEngine;

public class AlignBubble : MonoBehaviour
{
    public RectTransform rectTransform;

    // Update is called once per frame
    void Update()
    {
        // Turns the rect's forward axis toward the camera every frame, keeping world up as up.
        rectTransform.LookAt(Camera.main.transform.position, Vector3.up);
    }
}
