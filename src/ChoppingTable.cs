/*
 * Chopping station driven by a string mode. PutObjectOnTable takes an item ("ready to chop"), and
 * StartChopping records the chopper ("chopping"). FixedUpdate then calls Work every step while the
 * chopper stays put. Finished work spawns chopAmount pieces ("chopped pieces"), which GetChop
 * hands out last-first until the table is "empty". Progress is held in timer, which counts down
 * from 240 and is shown on the progress material.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoppingTable : MonoBehaviour
{
    public RectTransform workBar;
    public string mode = "empty";
    /// <summary>
    /// Subtracted from timer on every Work call; at 0.004, a full 240 takes 60000 calls.
    /// </summary>
    public float variableActivationTime = 0.004f;  //how much work will be done with one <Activate(Hold)> press
    public Renderer progressRenderer;

    Material progressBarMaterial;
    public float workBarStartWidth;
    float timer = 240f; //process &remain time
    /// <summary>
    /// Each Work call sets this to 20, and FixedUpdate counts it down; the bar only updates while
    /// it is above zero, e.g. timer 180 shows (240 - 180) / 240 = 0.25.
    /// </summary>
    int workTimer = 0; //how long cooking remains active after you stopped working
    public GameObject item;
    public List<GameObject> chops = new List<GameObject>();
    public Vector3 positionOffSet = new Vector3(0f, 1.85f, 0f);

    Vector3 chopperPos;
    GameObject choppingCharacter;

    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        progressBarMaterial = progressRenderer.material;
        progressBarMaterial.SetFloat("_Progress", 0f);
        progressRenderer.enabled = false;
    }


    public void ResetWork()
    {
        workTimer = 0;
        timer = 240f;
    }

    public void StartChopping(GameObject chopper)
    {
        mode = "chopping";
        progressRenderer.enabled = true;
        chopperPos = chopper.transform.position;
        choppingCharacter = chopper;
    }

    public void PutObjectOnTable(GameObject target)
    {
        item = target;
        var health = item.GetComponent<Health>();
        // The item is made kinematic with its collider off so it stays put as a child of the
        // table, at the table's origin plus positionOffSet in world space.
        health.rigidbody.isKinematic = true;
        health.collider.enabled = false;
        target.transform.parent = transform;
        target.transform.localPosition = new Vector3(0f, 0f, 0f);
        target.transform.position += positionOffSet;
        mode = "ready to chop";
    }

    void FixedUpdate()
    {
        if (workTimer > 0)
        {
            progressBarMaterial.SetFloat("_Progress", (240f - timer) / 240f);
            workTimer--;
        }
        if (mode == "chopping")
        {
            // Any movement of the chopper, compared by exact position, stops chopping and hides
            // the bar; timer is not reset, so chopping again resumes the progress.
            if (chopperPos != choppingCharacter.transform.position)
            {
                mode = "ready to chop";
                progressRenderer.enabled = false;
            }else
            {
                Work();
            }
        }
    }

    public bool Work()
    {

        timer -= variableActivationTime;

        //check whether cooking is completed
        if (timer < 0f)
        {
            progressBarMaterial.SetFloat("_Progress", 1f);
            mode = "chopped pieces";
            ResetWork();
            audio.Play();

            var choppable = item.GetComponent<Choppable>();
            float spacing = 0.3f;
            // Pieces are spaced 0.3 apart, starting xPos = 0.3 × chopAmount / 2 to the left of the
            // table; 3 pieces sit at x offsets -0.45, -0.15 and 0.15.
            float xPos = spacing * choppable.chopAmount;
            xPos /= 2f;
            for (int i = 0; i<choppable.chopAmount; i++)
            {
                GameObject chop = Instantiate(
                    choppable.chopPrefab,
                    transform.position - new Vector3(xPos-(i*spacing), 0f, 0f) ,
                    Quaternion.identity);
                chop.transform.position += positionOffSet;
                chop.name = choppable.chopPrefab.name;
                // Pieces stay frozen with their colliders off until GetChop takes them.
                chop.GetComponent<Rigidbody>().isKinematic = true;
                chop.GetComponent<Collider>().enabled = false;
                chops.Add(chop);
            }
            
            Destroy(item);
            progressRenderer.enabled = false;
            return false; //stop cooking
        }
        workTimer = 20; //let cook continue while activated
        return true;
    }

    /// <summary>
    /// Requires at least one piece. Takes the piece added last, unfreezes its rigidbody and sets
    /// mode "empty" once none remain; its collider is left disabled.
    /// </summary>
    public Collider GetChop()
    {
        Debug.Log("get chop");
        GameObject result = chops[chops.Count - 1];
        result.GetComponent<Rigidbody>().isKinematic = false;
        chops.Remove(result);
        if (chops.Count == 0)
        {
            mode = "empty";
        }
        return result.GetComponent<Collider>();
    }

    public void ItemCollected()
    {
        // In any mode except "cooking", this clears item, resets the bar and sets mode "waiting".
        if (mode != "cooking")
        {
            mode = "waiting";
            item = null;
            progressBarMaterial.SetFloat("_Progress", 0f);
        }
    }
}
