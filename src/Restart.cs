/*
 * Restores normal time scale, then loads the first build scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    public void Pushed()
    {
        Debug.Log("Restart");
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }


}
