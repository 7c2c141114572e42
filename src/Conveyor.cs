/*
 * Moves pickups that sit in its trigger along the belt's forward direction on every physics step,
 * and scrolls the belt texture to match. Entering pickups are recorded in two index-aligned lists,
 * one of rigidbodies and one of colliders, and each pickup is told which conveyor holds it.
 * FixedUpdate drops entries whose collider is disabled and moves the rest, recording each moved
 * body in a list shared through the camera's Control component. A body already in that list is
 * skipped, so two belts do not both move it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Conveyor : MonoBehaviour
{
    public float speed = 0.03f;
    public List<Rigidbody> rigidBodiesTouching = new List<Rigidbody>();
    public List<Collider> collidersTouching = new List<Collider>();
    Vector3 dir;
    Control control;
    public Renderer beltRenderer;

    void Start()
    {
        control = Camera.main.GetComponent<Control>();
        dir = this.transform.forward;

        // The shader's scroll rate is tied to the move speed; the default 0.03 gives -0.75.
        beltRenderer.material.SetFloat("_ScrollSpeed", speed * -25);
    }
    void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Pickup")
        {
            Rigidbody r = collisionInfo.GetComponent<Rigidbody>();
            rigidBodiesTouching.Add(r);
            collidersTouching.Add(collisionInfo);
            r.angularVelocity = new Vector3(0,0,0);

            Health h = collisionInfo.GetComponent<Health>();
            h.SetOnConveyor(this);

        }
    }
    /// <summary>
    /// Runs for any collider, not just pickups; List.Remove on an item that is not present leaves
    /// the list unchanged.
    /// </summary>
    void OnTriggerExit(Collider collisionInfo)
    {
        Rigidbody r = collisionInfo.GetComponent<Rigidbody>();
        rigidBodiesTouching.Remove(r);
        collidersTouching.Remove(collisionInfo);
    }

    void FixedUpdate()
    {
        for (int i = 0; i < rigidBodiesTouching.Count; i++)
        {
            if (!collidersTouching[i].enabled)
            {
                rigidBodiesTouching.RemoveAt(i);
                collidersTouching.RemoveAt(i);
                // Steps back so that the entry shifted into this index is not skipped.
                i--;
            }
            else if (!control.references.conveyedRigidbodies.Contains(rigidBodiesTouching[i]))//Avoid accounting for double speed
            {
                rigidBodiesTouching[i].MovePosition(rigidBodiesTouching[i].position + dir * speed);
            
                control.references.conveyedRigidbodies.Add(rigidBodiesTouching[i]);
            }
        }
    }

    void Update() //DEBUG
    {
        if (Input.GetKeyUp(KeyCode.V))
        {
            // Debug key V turns the belt half around and re-reads dir, because dir is cached from
            // forward and would otherwise keep the old heading.
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + 180, this.transform.eulerAngles.z);
            dir = this.transform.forward;
        }
    }
}
