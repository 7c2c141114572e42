/*
 * Moves a player who walks into this trigger to the paired teleporter, keeping the player's
 * height. It drops any held object first and plays the out and in effects and a sound. Teleporters
 * register by index in control.instances.characterTeleporterArray during Start. The
 * justTeleportedChars list keeps a character that has just arrived from being sent straight back.
 */
using UnityEngine;

public class CharacterTeleport : MonoBehaviour
{
    public int teleporterIndex;
    public int teleporterCounterpartIndex;
    public ParticleSystem teleportOut;
    public ParticleSystem teleportIn;
    AudioSource audioSource;
    private Control control;
    // Use this for initialization
    void Start()
    {
        control = Camera.main.GetComponent<Control>();
        control.instances.characterTeleporterArray[teleporterIndex] = this;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !control.instances.justTeleportedChars.Contains(other.gameObject))
        {
            // The counterpart must already be registered at teleporterCounterpartIndex.
            Transform destination = control.instances.characterTeleporterArray[teleporterCounterpartIndex].transform;
            var t = other.GetComponent<Throwing>();
            if (t.heldObj != null)
            {
                t.ThrowPickup();
            }
            control.instances.justTeleportedChars.Add(other.gameObject);
            control.instances.ClearTeleportedChars();
            other.transform.position = new Vector3(
                destination.position.x, 
                other.transform.position.y, 
                destination.position.z);
            destination.gameObject.GetComponent<CharacterTeleport>().teleportIn.Play();
            teleportOut.Play();
            audioSource.Play();
        }
    }
}
