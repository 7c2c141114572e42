/*
 * Quits the application while the Escape key is held down.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
}
