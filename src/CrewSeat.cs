/*
 * Registers itself with the camera's Control component on start and, while pulsing, grows and
 * shrinks its scale in a loop. Pulse(true) starts the loop only when no player is seated, and
 * Pulse(false) stops it and resets the scale to 1.
 */
using UnityEngine;

public class CrewSeat : MonoBehaviour
{
    private Control control;
    public GameObject seatedPlayer;

    private bool pulse = false;
    private bool goUp = true;

    void Start()
    {
        control = Camera.main.GetComponent<Control>();
        control.crewSeats.Add(this);
    }

    public void Pulse(bool on = true)
    {
        if (on == true)
        {
            if (seatedPlayer == null)//Pulse if no one in seat
            {
                pulse = true;
            }
        }
        else
        {
            pulse = false;
            this.transform.localScale = new Vector3(1,1,1);
        }
    }

    void FixedUpdate()
    {

        // Scale changes by 0.015 per physics step, roughly between 1.0 and 1.5. Starting from 1.0,
        // it takes 34 steps to reach 1.51 and turn back, then 35 steps to fall to 0.985 and rise
        // again.
        if (pulse)
        {
            if (goUp)
            {
                this.transform.localScale = this.transform.localScale + new Vector3(0.015f,0.015f,0.015f);

                if (this.transform.localScale.x > 1.5f)
                {
                    goUp = false;
                }
            }
            else
            {
                this.transform.localScale = this.transform.localScale - new Vector3(0.015f,0.015f,0.015f);

                if (this.transform.localScale.x < 1.0f)
                {
                    goUp = true;
                }
            }
        }
    }
}
