/*
 * Keeps a character's text label 3 units above its target and facing the camera. In Awake it
 * registers the label with the target's Throwing component and starts it hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlignCharUI : MonoBehaviour
{
    public RectTransform rectTransform;
    public GameObject target;
    public Text text;

    private void Awake()
    {
        text = GetComponent<Text>();
        target.GetComponent<Throwing>().uiTextObject = text;
        text.enabled = false;
        
    }
    // Update is called once per frame
    void Update()
    {
        rectTransform.LookAt(Camera.main.transform.position, Vector3.up);
        transform.position = target.transform.position + new Vector3(0,3,0);
    }
}
