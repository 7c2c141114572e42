/*
 * On press, stores the chosen level number in shared settings and loads one fixed scene, whatever
 * the number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GotoGame : MonoBehaviour
{

	public int lvlNro;
	public bool tutorial = false;

	public void Awake ()
	{
	    // Creating the metagame here lets Pressed set lastPlayedLevel without a null reference.
	    if (Settings.metagame == null)
	    {
           Settings.metagame = new Settings.MetaGame();
	    }
	}
	public void Pressed ()
	{
        Settings.level = new Settings.Level(lvlNro);
        Settings.metagame.lastPlayedLevel = lvlNro;
		SceneManager.LoadScene("Level_01");
	}
}
