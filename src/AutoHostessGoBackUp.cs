/*
 * Lets a sitting character stand back up. While down is set and the turbulence button is in
 * "waiting" mode, move input above 0.1 on either axis clears the sitting animation, re-enables
 * movement, records the time in throwing.timeOfThrow and clears down.
 */
using UnityEngine;
using InControl;

public class AutoHostessGoBackUp : MonoBehaviour
{
    public bool down;
    PlayerMove playerMove;
    Throwing throwing;

    // Use this for initialization
    void Start()
    {
        throwing = GetComponent<Throwing>();
        playerMove = GetComponent<PlayerMove>();
    }

    // Update is called once per frame
    void Update()
    {
        if (down)
        {
            if (throwing.control.turbulenceButton.mode == "waiting")
            {
                var x = playerMove.controlSet.move.X;
                var y = playerMove.controlSet.move.Y;
                if (Mathf.Abs(x) > 0.1f || Mathf.Abs(y) > 0.1f)
                {
                    throwing.animator.SetBool("sitting", false);
                    playerMove.enabled = true;
                    throwing.timeOfThrow = Time.time;
                    down = false;
                }
            }
        }
    }
}
