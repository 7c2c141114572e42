/*
 * Represents a table slot holding at most one object, which is pinned by a FixedJoint with its
 * colliders turned off. On Start it registers with Control unless named "Trashpin", builds a
 * hidden progress bar above itself, and, if flagged, starts a battery-charging loop or claims its
 * slot in the teleporter array. Chopping fills that bar in a coroutine while the chopper stays
 * put, then swaps the held object for a row of pieces that GetChop hands out one at a time.
 * TeleportObject moves an object to the teleporter at teleporterCounterpartIndex and throws it
 * toward that container's target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Container : MonoBehaviour {
    public bool loaderContainer;
    public bool itemTeleporter;
    public bool canBeInteractedWith = true;

    public GameObject loaderProgressBar;
    public Renderer loaderProgressRenderer;

    public List<GameObject> chops = new List<GameObject>();
    public GameObject heldObj;
    public Animation trashPinAnimator;
    Control control;
    public Joint joint;

    public GameObject progressBar;
    public Renderer progressRenderer;
    Vector3 chopperPos;

    public Vector3 specialContainerHeldobjRot;
    public Vector3 specialContainerHeldobjPos;

    public int teleporterIndex;
    public int teleporterCounterpartIndex;
    public Transform teleporterThrowTarget;

    public string onlyAccepts = string.Empty;

    public ParticleSystem teleportOut;
    public ParticleSystem teleportIn;

    public void Start() {
        control = Camera.main.GetComponent<Control>();
        if (name != "Trashpin") {
            control.references.tableContainers.Add(this);
        }

        if (heldObj != null) {
            MakeJoint();
        }
        // The bar sits 2.1 units above the container and is tilted to match the camera's pitch;
        // the "_Progress" value on its second material drives the fill.
        progressBar = Instantiate(Camera.main.GetComponent<Control>().progressBarPrefab, transform.position + new Vector3(0, 2.1f, 0), Quaternion.Euler(Camera.main.transform.eulerAngles.x, 0, 180));
        progressBar.transform.SetParent(transform);
        progressRenderer = progressBar.GetComponent<Renderer>();
        progressRenderer.materials[1].SetFloat("_Progress", 0);
        progressRenderer.enabled = false;

        if (loaderContainer) {
            loaderProgressRenderer.materials[1].SetFloat("_Progress", 0);
            StartCoroutine(BatteryLoader());
        }
        if (itemTeleporter) {
            // TeleportObject reads this array by index, so both ends of a teleporter pair must
            // have run Start before anything is teleported.
            control.instances.itemTeleporterArray[teleporterIndex] = this;
        }
    }

    public IEnumerator BatteryLoader() {
        while (true) {
            yield return new WaitForSeconds(1);
            if (heldObj != null) {
                PickUpBattery battery = heldObj.GetComponent<PickUpBattery>();
                // Energy rises by 1 each second until it reaches loadingTime, so a loadingTime of
                // 5 fills in 5 seconds; the 0.01 keeps the bar slightly above zero at level 0. The
                // held object must carry PickUpBattery.
                if (battery.currentEnergyLevel < battery.loadingTime) {
                    battery.currentEnergyLevel += 1;
                }
                loaderProgressRenderer.materials[1].SetFloat("_Progress", (battery.currentEnergyLevel + 0.01f) / battery.loadingTime);
            }
            else {
                loaderProgressRenderer.materials[1].SetFloat("_Progress", 0);
            }
        }
    }

    //HELD OBJECT FUNCTIONS  
    public void MakeJoint() {
        Health health = heldObj.GetComponent<Health>();
        health.ExitedInFront();
        // An empty onlyAccepts marks a general container that uses the object's own default
        // offset. Otherwise the special values are applied in local space, and the resulting world
        // pose is written back into them, where AddHeldObj later reads them as world values.
        if (onlyAccepts == string.Empty) {
            heldObj.transform.position = transform.position + health.defaultPos;
            heldObj.transform.eulerAngles = health.defaultRotation;
        }
        else {
            heldObj.transform.localPosition = specialContainerHeldobjPos;
            heldObj.transform.localEulerAngles = specialContainerHeldobjRot;
            specialContainerHeldobjPos = heldObj.transform.position;
            specialContainerHeldobjRot = heldObj.transform.eulerAngles;
        }

        Collider[] cs = heldObj.GetComponentsInChildren<Collider>();
        health.currentContainer = this;
        foreach (Collider c in cs) {
            c.enabled = false;
        }
        // No connectedBody is set here, so this joint anchors the object to world space.
        joint = heldObj.AddComponent<FixedJoint>();
    }

    public void EnteredInFront(Throwing t) {
        if (heldObj) {
            heldObj.SendMessage("EnteredInFront", t, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void ExitedInFront() {
        if (heldObj) {
            heldObj.SendMessage("ExitedInFront", transform, SendMessageOptions.DontRequireReceiver);
        }
    }

    //CHOPPING
    public void StartChopping(Choppable choppable, Throwing throwing) {
        StartCoroutine(Chopping(choppable, throwing));
    }

    IEnumerator Chopping(Choppable choppable, Throwing throwing) {

        // The target keeps the chopper's own height, so the chopper only turns about the vertical
        // axis.
        Vector3 lookAtPos = new Vector3(transform.position.x, throwing.transform.position.y, transform.position.z);
        throwing.transform.LookAt(lookAtPos);

        progressRenderer.enabled = true;
        chopperPos = throwing.transform.position;
        canBeInteractedWith = false;
        GameObject knife = throwing.heldObj;
        throwing.heldObj.GetComponent<Renderer>().enabled = false;
        choppable.audioSource.Play();
        throwing.animator.SetBool("chopping", true);

        // Each step adds choppingSpeed and then waits at least 0.01 s; a speed of 0.01 takes about
        // 100 steps.
        float choppingSpeed = Settings.metagame.choppingSpeed;
        while (progressRenderer.materials[1].GetFloat("_Progress") < 1f) {
            progressRenderer.materials[1].SetFloat("_Progress", progressRenderer.materials[1].GetFloat("_Progress") + choppingSpeed);
            // Chopping is cancelled if the chopper moves more than 0.2 units, swaps the knife, or
            // the container empties. StopAllCoroutines ends this coroutine at its next yield,
            // along with any other coroutine on this component, such as BatteryLoader. Progress is
            // not reset here, so a later chop resumes from the same fill.
            if (Vector3.Distance(chopperPos, throwing.transform.position) > 0.2f || throwing.heldObj != knife || heldObj == null) {
                progressRenderer.enabled = false;
                choppable.audioSource.Stop();
                canBeInteractedWith = true;
                knife.GetComponent<Renderer>().enabled = true;
                throwing.animator.SetBool("chopping", false);
                StopAllCoroutines();
            }
            yield return new WaitForSeconds(0.01f);
        }

        choppable.audioSource.Stop();
        knife.GetComponent<Renderer>().enabled = true;
        throwing.animator.SetBool("chopping", false);
        canBeInteractedWith = true;

        if (progressRenderer.materials[1].GetFloat("_Progress") >= 1) {
            Chopped(choppable);
        }
    }

    public void ResetChopping() {
        progressRenderer.materials[1].SetFloat("_Progress", 0);
        progressRenderer.enabled = false;
    }

    public void Chopped(Choppable choppable) {
        ResetChopping();
        float chopWidth = 0.5f;
        // startPos is half the row width. With 3 pieces the row is 1.5 wide, so startPos is 0.75
        // and the pieces land at x offsets -0.75, -0.25 and 0.25, and z offsets 0, -0.5 and -1.
        float startPos = chopWidth * choppable.chopAmount;
        startPos = startPos / 2;
        for (int i = 0; i < choppable.chopAmount; i++) {
            GameObject obj = Instantiate(choppable.chopPrefab, transform.position - new Vector3(startPos - i*chopWidth,0,i*chopWidth), Quaternion.identity);
            Health h = obj.GetComponent<Health>();
            h.currentContainer = this;
            obj.name = choppable.chopPrefab.name;
            // Pieces stay kinematic and without colliders until GetChop hands them out.
            obj.GetComponent<Rigidbody>().isKinematic = true;
            obj.GetComponent<Collider>().enabled = false;
            chops.Add(obj);          
        }
        // The whole object is replaced by its pieces, so the container holds nothing directly
        // until a single piece is left.
        Destroy(heldObj);
        heldObj = null;
    }

    public Collider GetChop() {
        if (chops.Count > 0) {
            // Pieces are handed out from the end of the list, and the returned collider is still
            // disabled. With 3 pieces, the first call returns piece 2 and the second returns piece
            // 1, which leaves piece 0 to become heldObj.
            GameObject obj = chops[chops.Count - 1];
            obj.GetComponent<Rigidbody>().isKinematic = false;
            chops.Remove(obj);
            if (chops.Count == 1) {
                heldObj = chops[0];
                chops.Clear();
                heldObj.GetComponent<Rigidbody>().isKinematic = false;
                heldObj.transform.parent = transform;
                // All three axes are set to the x scale, which makes the last piece's scale
                // uniform.
                heldObj.transform.localScale = new Vector3(heldObj.transform.localScale.x, heldObj.transform.localScale.x, heldObj.transform.localScale.x);
                MakeJoint();
            }
            return obj.GetComponent<Collider>();
        }
        return null;
    }

    public void AddHeldObj(Health h, bool preventTeleporting = false) {
        // Unlike MakeJoint, this parents the object to the container and links the joint to the
        // parent's Rigidbody.
        heldObj = h.gameObject;

        if (onlyAccepts == string.Empty) {
            heldObj.transform.position = transform.position + h.defaultPos;
            heldObj.transform.eulerAngles = h.defaultRotation;
        }
        else {
            // These are the world-space values that MakeJoint stored.
            heldObj.transform.position = specialContainerHeldobjPos;
            heldObj.transform.eulerAngles = specialContainerHeldobjRot;
        }

        Collider[] cs = heldObj.GetComponentsInChildren<Collider>();
        foreach (Collider c in cs) {
            c.enabled = false;
        }

        heldObj.transform.parent = transform;
        // The previous joint is destroyed first, so the container never keeps an old joint once
        // the new one is added.
        Destroy(joint);
        joint = heldObj.AddComponent<FixedJoint>();
        joint.connectedBody = transform.parent.GetComponent<Rigidbody>();
    }

    //TELEPORTING
    public bool TeleportObject(Health h) {
        // Both effects play, along with this container's sound, before the object moves.
        Container Counterpart = control.instances.itemTeleporterArray[teleporterCounterpartIndex];
        Counterpart.teleportIn.Play();
        teleportOut.Play();
        this.GetComponent<AudioSource>().Play();

        float force = 125;
        float height = 0.75f;
        // Trays and skewers keep their colliders as they are and get double force (250) and a
        // 2-unit height. Every other object has its colliders re-enabled as solid and is launched
        // with 125 from 0.75 units up.
        if (h.gameObject.name != "Tray" && h.gameObject.name != "Skewer") {
            Collider[] cs = h.GetComponentsInChildren<Collider>();
            foreach (Collider c in cs) {
                c.enabled = true;
                c.isTrigger = false;
            }
        }
        else {
            force *= 2f;
            height = 2f;
        }

        h.currentContainer = null;
        h.transform.position = Counterpart.transform.position + new Vector3(0, height, 0);
        Debug.Log("teleheight " + h.transform.position.y);
        // The direction is normalised, so the push always equals force, whatever the distance to
        // the target.
        Vector3 throwDir = (Counterpart.teleporterThrowTarget.position - h.transform.position).normalized;
        h.GetComponent<Rigidbody>().AddForce(throwDir * force);
        h.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        // Unparenting, together with clearing currentContainer, detaches the object from any
        // container.
        h.transform.parent = null;


        // Every call returns true.
        return true;
    }
}
