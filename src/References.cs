/*
 * Acts as a central holder of scene references (materials, prefabs, audio clips, UI images) set in
 * the Inspector, plus a few gameplay helpers. Start caches the Control on the same GameObject, and
 * the helpers that read passengers or order timers use that cached value, so they must not run
 * before Start. Order and score helpers read and write the shared static Settings.level. Paradrop
 * helpers map an order sprite index to one of four indicator slots, which ParaDropStart shows and
 * MultiParadropOutcome later hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Rendering;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using System.Linq;
using System;


public class References : MonoBehaviour
{
    public Material cartAlarmMaterial;

    public GameObject debugTrashPrefab;

    public GameObject grillItemBurnedParticles;
    public GameObject grillItemReadyParticles;
    public GameObject characterSwitchParticles;
    public GameObject respawnParticles;

    [Header("Audio")]
    public AudioClip baseMusic;
    public AudioClip under2mins;
    public AudioClip under1mins;
    public AudioClip levelEndMusic;
    public AudioClip levelEndNewHighScore;
    public AudioClip levelEndNoStars;
    public AudioClip levelEndPrettyGood;
    public AudioClip[] oneStarGained;
    public AudioClip[] twoStarsGained;
    public AudioClip[] threeStarsGained;
    public AudioClip[] starsLost;
    public AudioClip startAnnouncement;
    public AudioClip endAnnouncement;

    public GameObject call_servicePrefab;
    public GameObject luggageIdentifierPrefab;

    public List<LuggageSpawn> luggageSpawns = new List<LuggageSpawn>();
    public List<GameObject> luggagePrefabs = new List<GameObject>();

    public AudioClip[] newOrders;
    public AudioClip trashPickupOrder;

    public List<Container> tableContainers;
    public List<int> paradropIcons;
    public List<int> freeIcons;

    /// <summary>
    /// Cached in Start; null until then.
    /// </summary>
    Control control;

    [Header("Paradrop")]
    public Image paradropImage;
    public Image paradropOutcomeImage;
    public Animation paraAnimation;
    public Sprite successSpr;
    public Sprite failSpr;

    public GameObject arrow;

    public PassengerSeatHolder passengerSeatHolder;

    public Image[] paraDropIndicators;
    public Image[] paradropOutcomeImages;

    [Header("Rendering")]
    public string[] passengerBones = {
        "hip_left",
        "leg_left1",
        "leg_left2",
        "leg_left3",
        "leg_left3_end",
        "hip_right",
        "leg_right1",
        "leg_right2",
        "leg_right3",
        "leg_right3_end",
        "spine1",
        "spine2",
        "spine3",
        "neck",
        "head",
        "head_end",
        "shoulder_left",
        "arm_left1",
        "arm_left2",
        "arm_left3",
        "arm_left3_end",
        "shoulder_right",
        "arm_right1",
        "arm_right2",
        "arm_right3",
        "arm_right3_end",
    };

    /// <summary>
    /// Replaced with an empty list at every FixedUpdate, so it only holds entries added since the
    /// most recent physics step.
    /// </summary>
    public List<Rigidbody> conveyedRigidbodies = new List<Rigidbody>();

    public Material containerVisibleMaterial;

    public AudioMixer audioMixer;

    [Header("Alien Stuff")]
    public GameObject smokeBuffPrefab;
    public int aliensInPlane;

    [Header("Debug")]
    public Text debugText1;
    public Text debugText2;
    public Text debugText3;
    public Text debugText4;
    public bool showDebugText;
    public float debugScore;
    public float addedToDebugScore;
    public float containerVisibleAlpha = 0.4f;
    public GameObject settingsPanel;
    public GameObject exitPrompt;
    public FastEnd fastLevelEndButton;
	public GameObject objectDestroyedPrefab;
	public GameObject cilitBangPrefab;
    public Text exponentialDebugTest;

    public List<GameObject> grills = new List<GameObject>();


    public void Start()
    {
        control = GetComponent<Control>();        
    }

    /// <summary>
    /// Adds mod to the level's order count. Only when the count lands exactly on zero, and only for
    /// the first non-null list among large, small and para orders, that list's timer is cut to 100
    /// if it exceeds 200; for example nextOrderIn 350 becomes 100, while 150 stays unchanged.
    /// </summary>
    public void ModifyOrderCount(int mod)
    {
        Settings.level.orderCount += mod;

        if (Settings.level.orderCount == 0)
        {
            if (Settings.level.largeOrders != null)
            {
                if (control.nextLargeOrderIn > 200f)
                {
                    Debug.Log("ADDED LARGE ORDER");
                    control.nextLargeOrderIn = 100f;
                }
            }
            else if (Settings.level.smallOrders != null)
            {
                if (control.nextOrderIn > 200f)
                {
                    Debug.Log("ADDED SMALL ORDER");
                    control.nextOrderIn = 100f;
                }

            }
            else if (Settings.level.paraOrders != null)
            {
                if (control.nextParaOrderIn > 200f)
                {
                    Debug.Log("ADDED PARA ORDER");
                    control.nextParaOrderIn = 100f;
                }
            }
        }
    }

    /// <summary>
    /// Only runs while showDebugText is set. Each passenger contributes (satisfaction - 0.5) ×
    /// scoreMultiplier, so a satisfaction of 0.8 with multiplier 10 adds 3, and anything below 0.5
    /// subtracts. The value written to addedToDebugScore ends as the last passenger's share.
    /// </summary>
    public void CalculateDebugScore()
    {
        if (showDebugText == true)
        {
            debugScore = 0f;

            foreach (Passenger p in control.passengers)
            {
                float score = p.customerSatisfaction;

                score -= 0.5f;

                float addScore = score * Settings.level.scoreMultiplier;

                control.references.addedToDebugScore = addScore;
                control.references.debugScore += addScore;
            }

            // Clamp debugScore
            if (debugScore > Settings.level.starLimits[2])
                debugScore = Settings.level.starLimits[2] + 0.1f;

            debugScore = (float)System.Math.Round(debugScore, 2);
        }
    }

    public void FixedUpdate()
    {
        conveyedRigidbodies = new List<Rigidbody>();
    }

    /// <summary>
    /// Maps order sprite indices in consecutive pairs to a slot in the paradrop image arrays: 44 or
    /// 45 gives 0, 46 or 47 gives 1, up to 50 or 51 giving 3; any other value gives -1.
    /// </summary>
    public int GetParadropImageRef(int sprInt)
    {
        if (sprInt == 44 || sprInt == 45)
        {
            return 0;
        }        
        else if (sprInt == 46 || sprInt == 47)
        {
            return 1;
        }
        else if (sprInt == 48 || sprInt == 49)
        {
            return 2;
        }
        else if (sprInt == 50 || sprInt == 51)
        {
            return 3;
        }
        else
        {
            return -1;
        }
    }

    public void ParaDropStart(int sprInt)
    {
        paraDropIndicators[GetParadropImageRef(sprInt)].enabled = true;
    }

    /// <summary>
    /// Coroutine, so it runs through StartCoroutine. Sets and shows the outcome sprite for the
    /// slot, then after two seconds of scaled time hides both the outcome and the indicator that
    /// ParaDropStart enabled.
    /// </summary>
    public IEnumerator MultiParadropOutcome(int sprInt, bool success)
    {
        int i = GetParadropImageRef(sprInt);

        if (success)
        {
            paradropOutcomeImages[i].sprite = successSpr;
        }
        else
        {
            paradropOutcomeImages[i].sprite = failSpr;
        }

        paradropOutcomeImages[i].enabled = true;

        yield return new WaitForSeconds(2f);

        paraDropIndicators[i].enabled = false;
        paradropOutcomeImages[i].enabled = false;
    }

    /// <summary>
    /// Rebuilds freeIcons from paradropIcons, then marks as -1 the first matching entry for each
    /// passenger's current order sprite index. Entries are checked in pairs (0,1), (2,3) and so on,
    /// and the first entry of the first pair with neither marked is returned; with icons
    /// 44,45,46,47 and one order using 44, the result is 46. Returns -1 if no pair is free or the
    /// list is empty.
    /// </summary>
    public int GetFreeParadropIcon()
    {
        freeIcons.Clear();

        foreach (int i in paradropIcons)
        {
            freeIcons.Add(i);
        }

        foreach (Passenger p in control.passengers)
        {
            if (p.currentOrder != null)
            {
                if (freeIcons.Contains(p.currentOrder.orderSpriteIndex))
                {
                    var ind = freeIcons.FindIndex(d => d == p.currentOrder.orderSpriteIndex);

                    freeIcons[ind] = -1;
                }
            }
        }

        // Stops one short of the end so i+1 stays in range; an unpaired last entry is never
        // returned.
        for (int i = 0; i < freeIcons.Count - 1; i += 2)
        {
            if (freeIcons[i] != -1 && freeIcons[i+1] != -1)
            {
                return freeIcons[i];
            }
        }

        return -1; // No free icons
    }

    /// <summary>
    /// Returns the first container, in list order, that holds nothing and whose onlyAccepts exactly
    /// equals itemName, or null if none does.
    /// </summary>
    public Container GetFreeContainer(string itemName)
    {
        foreach(Container c in tableContainers)
        {
            if(c.heldObj == null && c.onlyAccepts == itemName)
            {
                return c;
            }
        }

        return null; // No free containers
    }
}
