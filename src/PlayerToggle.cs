/*
 * Holds a player number and name for a player toggle object.
 */
using UnityEngine;
using InControl;

public class PlayerToggle : MonoBehaviour
{

    public int playerNro;
    public string playerName = string.Empty;

}
