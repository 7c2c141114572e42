/*
 * Each frame, shows the join prompt for each of six input slots whose device is connected but
 * whose player slot is -1, and hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class AddPlayerHelp : MonoBehaviour
{

    public LevelSetup levelSetup;

    public GameObject[] joypadHelps = new GameObject[6];


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int i=0; i< 6; i++)
        {
            if (Settings.metagame.inputDevices[i] != null && levelSetup.playerSlots[i] == -1)
            {
                joypadHelps[i].SetActive(true);
            }
            else
            {
                joypadHelps[i].SetActive(false);
            }
        }
    }
}
