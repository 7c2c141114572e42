/*
 * Runs one oven as a state machine kept in the mode string. StartCooking pins an item in place and
 * sets "cooking". FixedUpdate then calls Work on each physics step, which adds the level's oven
 * speed to timer until it passes 1, cooks the item and sets "cookingReady". A floating work bar,
 * shared by ResetWork, FixedUpdate and Work, shows progress while workTimer counts down.
 * ItemCollected goes back to "waiting" unless mode is "readyForPickup". Start must run first,
 * because it creates the bar and looks up the audio and Control components.
 */
using UnityEngine;
using System.Collections;

public class Oven : MonoBehaviour {

    public RectTransform workBar;
    public int proceduralAnimationIterations = 30;
    public string mode = "waiting";
    public Renderer[] progressRenderers;
    public float workBarStartWidth;
    private int workTimer;
    public GameObject item;
    public Transform itemLocationTransform;

    public Animation animation;

    public Control control;

    private float timer;
    AudioSource audio;
   
    void Start() {

        workBar = Instantiate(Camera.main.GetComponent<Control>().workBarPrefab, new Vector3(0, 0, 0), Quaternion.identity).GetComponent<RectTransform>();
        workBar.SetParent(GameObject.FindGameObjectWithTag("InGameCanvas").transform);

        // The full width is kept so FixedUpdate can shrink the bar in proportion to the work left.
        workBarStartWidth = workBar.rect.width;
        workBar.gameObject.SetActive(false);

        audio = GetComponent<AudioSource>();
        animation = GetComponent<Animation>();

        control = Camera.main.GetComponent<Control>();

    }

    public void ResetWork()
    {
        workBar.gameObject.SetActive(false);
        workTimer = 0;
        timer = 0;
    }

    public void StartCooking(GameObject target)
    {
        item = target;

        Health hp = item.GetComponent<Health>();
        // A kinematic body and a disabled collider hold the item at the oven spot, so it is not
        // moved by physics or pushed.
        hp.rigidbody.isKinematic = true;
        hp.collider.enabled = false;
        target.transform.position = itemLocationTransform.position;
        mode = "cooking";


        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        // The starting rotation is stored so the jitter stays within about 5 degrees of it and can
        // be put back once mode leaves "cooking".
        Vector3 rot = item.transform.eulerAngles;
        while (mode == "cooking")
        {
            yield return new WaitForSeconds(0.1f);

            float x = rot.x + Random.Range(-5f, 5f);
            float y = rot.y + Random.Range(-5f, 5f);
            item.transform.eulerAngles = new Vector3(x, y, rot.z);
        }
        item.transform.eulerAngles = rot;

    }

    /// <summary>
    /// Changes the item's scale by amount on every axis, proceduralAnimationIterations times (30 by
    /// default). It sets each progress renderer's _Progress to i/iterations, or 1 minus that when
    /// scalingUp. For example, i = 30 of 30 gives 1, or 0 when scaling up.
    /// </summary>
    public IEnumerator ScaleItem(float amount, bool scalingUp = false)
    {
        int i = 0;
        while (i < proceduralAnimationIterations)
        {
            i++;
            item.transform.localScale = item.transform.localScale + new Vector3(amount, amount, amount);
            yield return new WaitForSeconds(0.01f);

            foreach (Renderer r in progressRenderers)
            {
                float amt = 0f;

                if (scalingUp)
                {
                    amt = 1f - ((float)i / (float)proceduralAnimationIterations);
                }
                else
                {
                    amt = (float)i / (float)proceduralAnimationIterations;
                }
                r.material.SetFloat("_Progress", amt);
            }


        }
    }

    public void SwitchToClosedAnimation()
    {
    }

    void FixedUpdate () {
        if(workTimer > 0)
        {
            workBar.position = this.transform.position + new Vector3(0, 2, 0);
            workBar.gameObject.SetActive(true);
            // timer runs from 0 to 1, so the bar shrinks from full width to zero. At timer 0.25
            // the width is 75% of the start width.
            workBar.sizeDelta = new Vector2(workBarStartWidth * (1 - timer), 5);
            workTimer--;
            workBar.LookAt(Camera.main.transform);

        } else
        {
            workBar.gameObject.SetActive(false);
        }

        if(mode == "cooking")
        {
            Work();
        }

    }

  

    /// <summary>
    /// Returns true while still cooking and false on the step that finishes. FixedUpdate ignores
    /// the result.
    /// </summary>
    public bool Work()
    {
        // The speed is added once per physics step. With a speed of 0.02, timer passes 1 after
        // roughly 50 steps.
        timer += Settings.level.ovenSpeed;

        if (timer > 1.0f)
        {

            audio.Play();

            // Clears the bar and both counters so the next item starts from zero.
            ResetWork();

            Health hp = item.GetComponent<Health>();
            hp.Cooked();

            mode = "cookingReady";

            var smokeFxObj = Instantiate(control.references.smokeBuffPrefab, this.transform.position + new Vector3(0, 1, 0), Quaternion.identity);


            return false;
        }
        else
        {
            // Keeps the bar shown for 20 more physics steps. Because this is refreshed on every
            // cooking step, the bar stays visible throughout cooking.
            workTimer = 20;

        }
        return true;
    }

    public void ItemCollected()
    {
        if (mode != "readyForPickup")
        {
            mode = "waiting";
            item = null;

            // Stops Shake and any running ScaleItem, both of which use item, which has just been
            // cleared.
            StopAllCoroutines();
        }
    }


}
