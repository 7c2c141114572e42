/*
 * Runs a step-by-step key rebinding screen for one ControlSet. OnEnable shows each action's
 * current binding, clears all eight actions and starts phase 0. SwitchPhase listens for one action
 * at a time in the order left, right, up, down, cY, cA, cX, cB. Its OnBindingAdded callback
 * records the key, saves every connected device's bindings to FileBasedPrefs, then either moves on
 * to the next phase or closes the screen and reopens the scene's settings menu. Update pulses the
 * current prompt, and Escape or F10 end the session early through EndSet, which replaces the set
 * and reassigns it to every player using it.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeKeysControl : MonoBehaviour
{
    /// <summary>
    /// One prompt per action, indexed by phase; its length sets how many phases run before the
    /// screen closes.
    /// </summary>
    public RectTransform[] textPrompts;
    /// <summary>
    /// Key labels matched to phases by index; OnEnable and the binding callback write to indices 0
    /// to 7.
    /// </summary>
    public RectTransform[] selectedPrompts;

    /// <summary>
    /// Scales recorded in OnEnable, so the pulse and the reset after each binding return a prompt
    /// to its original size.
    /// </summary>
    Vector3[] textPromptsStartSizes;
    Vector3[] selectedKeyTextsStartSizes;

    /// <summary>
    /// Index of the action currently being bound, in the order SwitchPhase uses.
    /// </summary>
    int phase;
    /// <summary>
    /// Set being rebound; OnEnable clears its bindings, so it has no keys until new ones are
    /// captured.
    /// </summary>
    public ControlSet controlSet;
    /// <summary>
    /// EndSet restores this set only when it is called with cancelled set to true.
    /// </summary>
    public ControlSet oldControlSet;

    //these are used to avoid conflicting inputs
    public List<BindingSource> prevKeys = new List<BindingSource>();

    /// <summary>
    /// Slot in Settings.metagame.controlSets that EndSet overwrites; it must hold a valid index
    /// before EndSet runs.
    /// </summary>
    public int controlSetIndex = -1;

    /// <summary>
    /// Direction of the pulse on the current prompt: it grows when true and shrinks when false.
    /// </summary>
    bool animUp = true;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // All per-session state is rebuilt here, so reopening the screen starts again from phase
        // 0.
        prevKeys = new List<BindingSource>();
        textPromptsStartSizes = new Vector3[textPrompts.Length];
        selectedKeyTextsStartSizes = new Vector3[textPrompts.Length];
        phase = 0;
        animUp = true;

        // The labels show each action's first binding and must be written before ClearBindings
        // runs below; each action needs a binding at index 0.
        selectedPrompts[0].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.left.Bindings[0].Name + "]" ;
        selectedPrompts[1].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.right.Bindings[0].Name + "]" ;
        selectedPrompts[2].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.up.Bindings[0].Name + "]" ;
        selectedPrompts[3].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.down.Bindings[0].Name + "]" ;
        selectedPrompts[4].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.cY.Bindings[0].Name + "]" ;
        selectedPrompts[5].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.cA.Bindings[0].Name + "]" ;
        selectedPrompts[6].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.cX.Bindings[0].Name + "]" ;
        selectedPrompts[7].GetComponent<TMPro.TextMeshProUGUI>().text = "[" + controlSet.cB.Bindings[0].Name + "]";

        // Every label starts in the same semi-transparent colour and turns red once its action is
        // bound.
        selectedPrompts[0].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f,0.427f,1f,0.596f) ;
        selectedPrompts[1].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[2].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[3].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[4].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[5].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[6].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f) ;
        selectedPrompts[7].GetComponent<TMPro.TextMeshProUGUI>().color = new Color(0.59f, 0.427f, 1f, 0.596f);

        // Cleared so that the listener adds the captured key as the action's only binding.
        controlSet.left.ClearBindings();
        controlSet.right.ClearBindings();
        controlSet.up.ClearBindings();
        controlSet.down.ClearBindings();
        controlSet.cX.ClearBindings();
        controlSet.cY.ClearBindings();
        controlSet.cA.ClearBindings();
        controlSet.cB.ClearBindings();

        //set original sizes to prompts
        for (int i = 0; i < textPrompts.Length; i++)
        {
            // All prompts start hidden; each prompt is shown only when its phase begins.
            textPrompts[i].gameObject.SetActive(false);
            textPromptsStartSizes[i] = textPrompts[i].localScale;
        }
        for (int i = 0; i < selectedPrompts.Length; i++)
        {
            selectedKeyTextsStartSizes[i] = selectedPrompts[i].localScale;
        }
        textPrompts[0].gameObject.SetActive(true);
        // Starts listening for phase 0.
        SwitchPhase();
    }

    /// <summary>
    /// Starts listening for the current phase's action; a phase outside 0 to 7 starts no listener.
    /// The callback is reassigned on every call and reads phase when it fires, so it updates the
    /// prompt of the action that was just bound.
    /// </summary>
    void SwitchPhase()
    {
        switch (phase)
        {
            default:
                break;
            case 0:
                controlSet.left.ListenForBinding();
                break;
            case 1:
                controlSet.right.ListenForBinding();
                break;
            case 2:
                controlSet.up.ListenForBinding();
                break;
            case 3:
                controlSet.down.ListenForBinding();
                break;
            case 4:
                controlSet.cY.ListenForBinding();
                break;
            case 5:
                controlSet.cA.ListenForBinding();
                break;
            case 6:
                controlSet.cX.ListenForBinding();
                break;
            case 7:
                controlSet.cB.ListenForBinding();
                break;

        }
        // Runs once a key is captured: the label shows the key's name, the prompt returns to its
        // start size, and then phase advances.
        controlSet.ListenOptions.OnBindingAdded = (action, binding) =>
        {
            prevKeys.Add(binding);
                selectedPrompts[phase].GetComponent<TMPro.TextMeshProUGUI>().text = binding.Name ;
                textPrompts[phase].localScale = textPromptsStartSizes[phase];
                selectedPrompts[phase].GetComponent<TMPro.TextMeshProUGUI>().color = Color.red;
                phase++;
                // Every action stops listening, so the next phase starts with only its own
                // listener.
                controlSet.left.StopListeningForBinding();
                controlSet.right.StopListeningForBinding();
                controlSet.up.StopListeningForBinding();
                controlSet.down.StopListeningForBinding();
                controlSet.cY.StopListeningForBinding();
                controlSet.cA.StopListeningForBinding();
                controlSet.cX.StopListeningForBinding();
                controlSet.cB.StopListeningForBinding();
                // Saves after every key, so finished bindings are kept even if the screen is left
                // part-way; slot i is stored as JSON under "Bindings_" + i.
                for (int i = 0; i < 6; i ++)
                {
                    if (Settings.metagame.inputDevices[i] != null)
                    {
                        string json = Settings.metagame.controlSets[i].Save();
                        FileBasedPrefs.SetString("Bindings_" + i, json);
                    }
                }

                // After the last prompt (phase 8 with eight prompts) the screen hides and the
                // settings UI of the active scene, "globe", "level_01" or "SaveMenu", is shown
                // again.
                if (phase >= textPrompts.Length)
                {
                    gameObject.SetActive(false);
                    if (SceneManager.GetActiveScene().name == "globe")
                    {
                        Camera.main.GetComponent<GlobeControl>().settingsMenu.gameObject.SetActive(true);
                    }
                    if (SceneManager.GetActiveScene().name == "level_01")
                    {
                        Camera.main.GetComponent<Control>().references.settingsPanel.SetActive(true);
                    }
                    if (SceneManager.GetActiveScene().name == "SaveMenu")
                    {
                        MainMenuControl mainMenuControl = Camera.main.GetComponent<MainMenuControl>();
                        mainMenuControl.settingsScreen.SetActive(true);
                        mainMenuControl.mode = "settings";
                        mainMenuControl.fetchControlHelp.CheckSystem();
                    }

                }
                else
                {
                    // Otherwise the next prompt appears and SwitchPhase runs again for the next
                    // action.
                    textPrompts[phase].gameObject.SetActive(true);
                    SwitchPhase();
                }
        };
    }

    System.Collections.IEnumerator WaitBetweenBindings()
    {
        yield return new WaitForSeconds(0.02f);
        SwitchPhase();
    }

    // Update is called once per frame
    void Update()
    {
        // Pulse: the prompt grows by 0.03 per frame until it is 1.5 times its start width, then
        // shrinks back to the start width, and repeats.
        if (phase != -1)
        {
            if (animUp)
            {
                if (textPrompts[phase].localScale.x < textPromptsStartSizes[phase].x * 1.5f)
                {
                    textPrompts[phase].localScale = textPrompts[phase].localScale + new Vector3(0.03f, 0.03f, 0.03f);
                }
                else
                {
                    animUp = false;
                }
            }
            else
            {
                if (textPrompts[phase].localScale.x > textPromptsStartSizes[phase].x)
                {
                    textPrompts[phase].localScale = textPrompts[phase].localScale - new Vector3(0.03f, 0.03f, 0.03f);
                }
                else
                {
                    animUp = true;
                }
            }
        }

        // Either key ends the session at once through EndSet, with cancelled left false.
        if (Input.GetKeyUp(KeyCode.Escape)) //keyboard end condition
        {
            EndSet();
        }
        if (Input.GetKeyUp(KeyCode.F10))
        {
            EndSet();
        }
    }

    /// <summary>
    /// Ends rebinding without finishing all phases. It finds the players using this set, stops the
    /// listeners, clears the set and stores a replacement in controlSets[controlSetIndex]: a fresh
    /// ControlSet, or oldControlSet when cancelled. It then hands the replacement to those players,
    /// saves, and reopens the settings UI.
    /// </summary>
    void EndSet(bool cancelled = false)
    {
        // Unity's ResetInputAxes sets all axes and buttons to zero for one frame, so the key press
        // that ended the screen does not carry into the next frame's input.
        Input.ResetInputAxes();
        //clear stray bindings
        List<Throwing> updateControlSetFor = new List<Throwing>();
        // Players are matched by reference to the current set, so they must be collected before
        // that set is replaced. Only the first four player entries are checked.
        if (SceneManager.GetActiveScene().name == "level_01")
        {
            Control control = Camera.main.GetComponent<Control>();
            for (int i = 0; i < 4; i++)
            {
                if (control.players[i] != null)
                {
                    Throwing throwingControl = control.players[i].GetComponent<Throwing>();
                    if (throwingControl.controlSet == controlSet)
                    {
                        updateControlSetFor.Add(throwingControl);

                    }
                }
            }
        }

        controlSet.left.StopListeningForBinding();
        controlSet.right.StopListeningForBinding();
        controlSet.up.StopListeningForBinding();
        controlSet.down.StopListeningForBinding();
        controlSet.cY.StopListeningForBinding();
        controlSet.cA.StopListeningForBinding();
        controlSet.cX.StopListeningForBinding();
        controlSet.cB.StopListeningForBinding();

        controlSet.left.ClearBindings();
        controlSet.right.ClearBindings();
        controlSet.up.ClearBindings();
        controlSet.down.ClearBindings();
        controlSet.cY.ClearBindings();
        controlSet.cA.ClearBindings();
        controlSet.cX.ClearBindings();
        controlSet.cB.ClearBindings();
        //update control
        if (!cancelled)
        {
            // The replacement is a new object, so players still holding the old reference are
            // switched over below.
            Settings.metagame.controlSets[controlSetIndex] = new ControlSet(controlSetIndex, null);
        }
        else
        {
            Debug.Log("OLD CONTROL SET " + oldControlSet.cA.Name);
            Settings.metagame.controlSets[controlSetIndex] = oldControlSet;
        }
        if (SceneManager.GetActiveScene().name != "globe")
        {
            foreach (Throwing throwingControl in updateControlSetFor)
            {
                throwingControl.controlSet = Settings.metagame.controlSets[controlSetIndex];
                throwingControl.gameObject.GetComponent<PlayerMove>().controlSet = Settings.metagame.controlSets[controlSetIndex];
            }
        }
        // Deactivating stops Update from running again, so Escape or F10 cannot trigger a second
        // EndSet.
        gameObject.SetActive(false);

        // The same save as in the binding callback, now including the replacement set.
        for (int i = 0; i < 6; i++)
        {
            if (Settings.metagame.inputDevices[i] != null)
            {
                string json = Settings.metagame.controlSets[i].Save();
                FileBasedPrefs.SetString("Bindings_" + i, json);
            }
        }
        if (SceneManager.GetActiveScene().name == "globe")
        {
            Camera.main.GetComponent<GlobeControl>().settingsMenu.gameObject.SetActive(true);
        }
        if (SceneManager.GetActiveScene().name == "level_01")
        {
            Camera.main.GetComponent<Control>().references.settingsPanel.SetActive(true);
        }
        if (SceneManager.GetActiveScene().name == "SaveMenu")
        {
            MainMenuControl mainMenuControl = Camera.main.GetComponent<MainMenuControl>();
            mainMenuControl.settingsScreen.SetActive(true);
            mainMenuControl.mode = "settings";
            mainMenuControl.fetchControlHelp.CheckSystem();
        }
    }

    bool CheckPrevKeys(BindingSource e)
    {
        if (e == null)
        {
            return true;
        }
        foreach (var key in prevKeys)
        {
            if (key == e)
            {
                return true;
            }
        }
        return false;
    }
}
