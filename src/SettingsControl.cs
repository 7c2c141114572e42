/*
 * Drives a controller-operated settings menu. Each frame it polls the six control sets in
 * Settings.metagame, turns stick movement into cursor moves or value changes, and turns
 * face-button presses into a switch to the key-rebinding menu. Horizontal input on entries 0 to 2
 * goes through HandleAdjustment, which moves a slider, applies the result to the audio mixer, the
 * quality level and post-processing, and saves it to FileBasedPrefs. SnapCursorToButton marks the
 * selected entry by swapping fonts through prevCursorSpot, oldFont and oldFontScaling, and Update
 * pulses that entry's scale. Start must run first so the stored font and scale belong to the
 * initially selected text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;
using UnityEngine.PostProcessing;

public class SettingsControl : MonoBehaviour
{

    public RectTransform cursor;
    /// <summary>
    /// Index of the selected entry. It indexes buttons and blinkTexts, selects the HandleAdjustment
    /// case, and picks the confirm action, where 3 and 4 open rebinding.
    /// </summary>
    public int cursorSpot;
    /// <summary>
    /// Frame counter for the highlight pulse; Update keeps it between 0 and 40.
    /// </summary>
    public int blinkCounter;

    public RectTransform[] buttons;
    public Slider[] sliders;

    /// <summary>
    /// Last stick deflection past its threshold. It is kept across frames so that a tilt is acted
    /// on once the stick returns to rest, and then cleared to 0.
    /// </summary>
    private float previousAxisPress;
    private int delay;

    /// <summary>
    /// Whether previousAxisPress came from a vertical axis. Vertical input moves the cursor and
    /// horizontal input adjusts a value.
    /// </summary>
    private bool yPress;

    public AudioMixer audioMixer;

    /// <summary>
    /// Indexed by cursorSpot, which can reach buttons.Length - 1, so this array needs at least as
    /// many entries as buttons.
    /// </summary>
    public TextMeshProUGUI[] blinkTexts = new TextMeshProUGUI[5];
    public TextMeshProUGUI resoText;
    public TextMeshProUGUI resoApplyText;
    public int resoIndex;

    private Resolution[] resolutions;

    // Start is called before the first frame update
    void Start()
    {
        // Sliders start from the stored music and sound volumes and the saved quality level, so
        // the first step in HandleAdjustment moves from those values.
        sliders[0].value = Settings.metagame.musicVolume;
        sliders[1].value = Settings.metagame.soundVolume;
        sliders[2].value = FileBasedPrefs.GetInt("GraphicsQuality_", 0);

        // Captured before SnapCursorToButton runs, so restoring the first highlighted entry gives
        // back its own font and scale.
        oldFont = blinkTexts[cursorSpot].font;
        oldFontScaling = blinkTexts[cursorSpot].transform.localScale;

        SnapCursorToButton(buttons[0]);
    }

    public GameObject switchKmenu;

    /// <summary>
    /// Font and scale the highlighted text had before highlighting. SnapCursorToButton writes them
    /// back when the cursor leaves, and the pulse scales relative to oldFontScaling.
    /// </summary>
    public TMP_FontAsset oldFont;
    public TMP_FontAsset highlightedFont;
    public Vector3 oldFontScaling;

    /// <summary>
    /// Entry that currently carries the highlighted font, so the next move can restore it.
    /// </summary>
    public int prevCursorSpot;

    // Update is called once per frame
    void Update()
    {
        // One stick vector per control set; slots whose device is null stay at zero.
        Vector2[] inputAxis = new Vector2[6];

        //read inputs
        for (int i = 0; i < 6; i++)
        {
            if (Settings.metagame.inputDevices[i] != null)
            {
                inputAxis[i] = new Vector2(Settings.metagame.controlSets[i].move.X, Settings.metagame.controlSets[i].move.Y);

                // A confirm press from any connected set acts on the current entry.
                if (Settings.metagame.controlSets[i].cA.WasPressed)
                {
                    ChangeKeysControl changeKeysTemp = null;

                    string keysString = Settings.languages.GetLocString(Settings.languages.language,"0024");
                    string setX = Settings.languages.GetLocString(Settings.languages.language, "0025");

                    // Only entries 3 and 4 react. They open rebinding for control sets 0 and 5,
                    // titled "1" and "2", and hide this menu.
                    switch (cursorSpot)
                    {


                        case 3:
                            changeKeysTemp = switchKmenu.GetComponent<ChangeKeysControl>();
                            changeKeysTemp.controlSet = Settings.metagame.controlSets[0];
                            changeKeysTemp.oldControlSet = Settings.metagame.controlSets[0];
                            changeKeysTemp.controlSetIndex = 0;
                            switchKmenu.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = keysString+" 1 " + setX;
                            gameObject.SetActive(false);
                            switchKmenu.gameObject.SetActive(true);
                            // Set after the rebinding menu is shown, so the chosen set can bind
                            // modifier keys such as Shift as keys on their own.
                            changeKeysTemp.controlSet.ListenOptions.IncludeModifiersAsFirstClassKeys = true;
                            break;



                        case 4:
                            changeKeysTemp = switchKmenu.GetComponent<ChangeKeysControl>();
                            changeKeysTemp.controlSet = Settings.metagame.controlSets[5];
                            changeKeysTemp.oldControlSet = Settings.metagame.controlSets[5];
                            changeKeysTemp.controlSetIndex = 5;
                            switchKmenu.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = keysString + " 2 " + setX;
                            gameObject.SetActive(false);
                            switchKmenu.gameObject.SetActive(true);
                            changeKeysTemp.controlSet.ListenOptions.IncludeModifiersAsFirstClassKeys = true;
                            break;
                    }


                }

                // Sets 1 to 4 open rebinding for themselves from any entry, and the menu title
                // carries the set number i.
                if (Settings.metagame.controlSets[i].cY.WasPressed && i > 0 && i < 5)
                {

                    ChangeKeysControl changeKeysTemp = null;
                    if (SceneManager.GetActiveScene().name == "globe")
                    {
                        RectTransform switchKeysMenu = Camera.main.GetComponent<GlobeControl>().switchKeysMenu;
                    }

                    changeKeysTemp = switchKmenu.GetComponent<ChangeKeysControl>();
                    changeKeysTemp.controlSet = Settings.metagame.controlSets[i];
                    changeKeysTemp.oldControlSet = Settings.metagame.controlSets[i];
                    changeKeysTemp.controlSetIndex = i;

                    switchKmenu.gameObject.SetActive(true);

                    string keysString = Settings.languages.GetLocString(Settings.languages.language, "0023");
                    string setX = Settings.languages.GetLocString(Settings.languages.language, "0025");

                    switchKmenu.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = keysString + " " +i + " "+setX;
                    gameObject.SetActive(false);

                }
            }
            else
            {
                inputAxis[i] = new Vector2(0,0);
            }

        }

        float input0Axis = inputAxis[0].x;
        float input1Axis = inputAxis[1].x;
        float input2Axis = inputAxis[2].x;

        float input3Axis = inputAxis[3].x;
        float input4Axis = inputAxis[4].x;
        float input5Axis = inputAxis[5].x;

        //y axis
        float input0yAxis = inputAxis[0].y;
        float input1yAxis = inputAxis[1].y;
        float input2yAxis = inputAxis[2].y;

        float input3yAxis = inputAxis[3].y;
        float input4yAxis = inputAxis[4].y;
        float input5yAxis = inputAxis[5].y;

        bool axisPressed = false;

        //x
        if (Mathf.Abs(input0Axis) > 0.1f)
        {
            previousAxisPress = input0Axis;
            axisPressed = true;
            yPress = false;
        }
        if (Mathf.Abs(input1Axis) > 0.1f)
        {
            previousAxisPress = input1Axis;
            axisPressed = true;
            yPress = false;
        }
        if (Mathf.Abs(input2Axis) > 0.1f)
        {
            previousAxisPress = input2Axis;
            axisPressed = true;
            yPress = false;
        }
        if (Mathf.Abs(input3Axis) > 0.1f)
        {
            previousAxisPress = input3Axis;
            axisPressed = true;
            yPress = false;
        }
        if (Mathf.Abs(input4Axis) > 0.1f)
        {
            previousAxisPress = input4Axis;
            axisPressed = true;
            yPress = false;
        }
        if (Mathf.Abs(input5Axis) > 0.1f)
        {
            previousAxisPress = input5Axis;
            axisPressed = true;
            yPress = false;
        }
        //y
        if (Mathf.Abs(input0yAxis) > 0.2f)
        {
            previousAxisPress = input0yAxis;
            axisPressed = true;
            yPress = true;
        }
        if (Mathf.Abs(input1yAxis) > 0.2f)
        {
            previousAxisPress = input1yAxis;
            axisPressed = true;
            yPress = true;
        }
        if (Mathf.Abs(input2yAxis) > 0.2f)
        {
            previousAxisPress = input2yAxis;
            axisPressed = true;
            yPress = true;
        }
        if (Mathf.Abs(input3yAxis) > 0.2f)
        {
            previousAxisPress = input3yAxis;
            axisPressed = true;
            yPress = true;
        }
        if (Mathf.Abs(input4yAxis) > 0.2f)
        {
            previousAxisPress = input4yAxis;
            axisPressed = true;
            yPress = true;
        }
        if (Mathf.Abs(input5yAxis) > 0.2f)
        {
            previousAxisPress = input5yAxis;
            axisPressed = true;
            yPress = true;
        }

        // Instant adjust
        if (Mathf.Abs(previousAxisPress) > 0.9f && !yPress && cursorSpot < 2)
        {
            if (previousAxisPress < 0)
            {
                HandleAdjustment(0.5f, cursorSpot);
            }
            else
            {
                HandleAdjustment(-0.5f, cursorSpot);
            }
            previousAxisPress = 0;
        }

        // Toggle adjust
        else if (previousAxisPress != 0 && !axisPressed)
        {
            if (previousAxisPress > 0)
            {
                if (yPress)
                {
                    if (cursorSpot > 0)
                    {
                        cursorSpot--;
                    }
                    SnapCursorToButton(buttons[cursorSpot]);
                }
                else
                {
                    // A positive horizontal value passes a negative dir, which raises the slider,
                    // so right increases a value.
                    HandleAdjustment(-1, cursorSpot);
                }
            }
            if (previousAxisPress < 0)
            {
                if (yPress)
                {
                    if (cursorSpot < buttons.Length - 1)
                    {
                        cursorSpot++;
                    }
                    SnapCursorToButton(buttons[cursorSpot]);
                }
                else
                {
                    HandleAdjustment(1, cursorSpot);
                }
            }
            previousAxisPress = 0;
        }



        //CURSOR BLINKING
        blinkCounter++;

        // The counter runs 0 to 40 and restarts, giving 20 frames at normal scale and 21 frames
        // enlarged by 15%.
        if (blinkCounter > 20 * 2)
        {
            blinkCounter = 0;
        }

        if (blinkCounter < 20)
        {
            blinkTexts[cursorSpot].transform.localScale = oldFontScaling;
        }
        else if (blinkCounter >= 20)
        {
            blinkTexts[cursorSpot].transform.localScale = oldFontScaling * 1.15f;
        }
    }

    /// <summary>
    /// Only the sign of dir matters: positive lowers the slider by one, and zero or negative raises
    /// it. The cursorSpot parameter shadows the field.
    /// </summary>
    public void HandleAdjustment(float dir, int cursorSpot)
    {
        switch (cursorSpot)
        {
            case 0:
                if (dir > 0)
                {
                    sliders[0].value--;
                }
                else
                {
                    sliders[0].value++;
                }

                // The slider's -20 position is stored as -70, so the lowest step sends -70 to the
                // mixer instead of -20.
                if (sliders[0].value == -20)
                {
                    Settings.metagame.musicVolume = -70;
                }
                else
                {
                    Settings.metagame.musicVolume = sliders[0].value;
                }
                // Applied to the mixer's exposed parameter and saved, so the value persists beyond
                // this menu.
                audioMixer.SetFloat("musicVol", Settings.metagame.musicVolume);
                FileBasedPrefs.SetFloat("MusicVolume", Settings.metagame.musicVolume);

                Debug.Log("MUSIC VOLUME "+FileBasedPrefs.GetFloat("MusicVolume"));
                break;

            case 1:
                if (dir > 0)
                {
                    sliders[1].value--;
                }
                else
                {
                    sliders[1].value++;
                }
                if (sliders[1].value == -20)
                {
                    Settings.metagame.soundVolume = -70;
                }
                else
                {
                    Settings.metagame.soundVolume = sliders[1].value;
                }
                audioMixer.SetFloat("soundVol", Settings.metagame.soundVolume);
                FileBasedPrefs.SetFloat("SoundVolume",Settings.metagame.soundVolume);
                break;

            case 2:
                if (dir > 0)
                {
                    sliders[2].value--;
                }
                else
                {
                    sliders[2].value++;
                }

                // The slider value is truncated to a quality level index, and the level is applied
                // with its expensive changes.
                QualitySettings.SetQualityLevel((int)sliders[2].value, true);
                FileBasedPrefs.SetInt("GraphicsQuality_",QualitySettings.GetQualityLevel());
                
                //PostProzess
                if (QualitySettings.GetQualityLevel() == 1)
                {
                    Camera.main.GetComponent<PostProcessingBehaviour>().enabled = false;
                
                }
                else
                {
                    Camera.main.GetComponent<PostProcessingBehaviour>().enabled = true;
                    Debug.Log("Postprocessing adjusted "+QualitySettings.GetQualityLevel());
                    if (QualitySettings.GetQualityLevel() == 2)
                    {
                        // The ambient-occlusion settings are read, changed and assigned back as a
                        // whole, so the profile picks up the new sample count.
                        var ambientSettingsPostProzess = Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings;
                        ambientSettingsPostProzess.sampleCount = AmbientOcclusionModel.SampleCount.Medium;
                        Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings = ambientSettingsPostProzess;
                    }

                    else
                    {
                        var ambientSettingsPostProzess = Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings;
                        ambientSettingsPostProzess.sampleCount = AmbientOcclusionModel.SampleCount.High;
                        Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings = ambientSettingsPostProzess;
                    }
                }
                break;
        }

    }

    /// <summary>
    /// The button argument is only checked for null; the highlight follows the cursorSpot field, so
    /// callers must update cursorSpot first.
    /// </summary>
    public void SnapCursorToButton(RectTransform button)
    {
        if (button != null)
        {
            // The previous entry is restored before the current one is captured. When both are the
            // same entry, as in the call from Start, the captured font is the original rather than
            // the highlighted one.
            blinkTexts[prevCursorSpot].font = oldFont;
            blinkTexts[prevCursorSpot].transform.localScale = oldFontScaling;

            oldFont = blinkTexts[cursorSpot].font;
            oldFontScaling = blinkTexts[cursorSpot].transform.localScale;
            blinkTexts[cursorSpot].font = highlightedFont;
            blinkTexts[cursorSpot].UpdateFontAsset();
            prevCursorSpot = cursorSpot;
        }
    }
}
