/*
 * Fills a player's on-screen help panel with the controls for use, sprint, special and switch,
 * taken from that player's ControlSet in Settings.metagame.controlSets. Initialize picks the mode
 * from the set number: keyboard sets 0 and 5 show shortened, upper-case key names as text, and
 * every other set shows button sprites instead. In both modes each label comes from the name of
 * the action's first binding. The joypad path maps that name to a sprite through GetJoyPadControl.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class control_help : MonoBehaviour
{
    public enum ButtonType {Use, Sprint, Special, Switch, Start, Select};

    public TextMeshProUGUI useText;
    public TextMeshProUGUI sprintText;
    public TextMeshProUGUI specialText;
    public TextMeshProUGUI switchText;
    public Image useImg;
    public Image sprintImg;
    public Image specialImg;
    public Image switchImg;
    public ControlSet set;

    public void Initialize(int setNo)
    {
        // Both Initialize methods read set, so this assignment must happen before either of them
        // runs; sets 0 and 5 match the keyboard cases in ControlSet.
        set = Settings.metagame.controlSets[setNo];
        if (setNo == 0 || setNo == 5) // Keyboard
            InitializeKeyboard();
        else // Joypad
            InitializeJoyPad();
    }

    public void InitializeKeyboard()
    {
        useImg.enabled = false;
        sprintImg.enabled = false;
        specialImg.enabled = false;
        switchImg.enabled = false;

        useText.enabled = true;
        sprintText.enabled = true;
        specialText.enabled = true;
        switchText.enabled = true;

        // The action word is appended, but the cut to five characters below keeps it only for very
        // short names; for example, "Q use" becomes "Q USE", while "Tab switch" becomes "TAB S".
        useText.text = set.cY.Bindings[0].Name + " use";
        sprintText.text = set.cA.Bindings[0].Name + " sprint";
        specialText.text = set.cX.Bindings[0].Name + " special";
        switchText.text = set.cB.Bindings[0].Name + " switch";

        useText.text = useText.text.ToLower();
        // "left" and "right" become "l" and "r", and spaces are stripped only when one of them
        // appears. For a binding named "Right Control", the text "right control use" becomes
        // "rcontroluse", then "rcont", then "RCONT".
        if (useText.text.Contains("left"))
        {
            string s = useText.text;
            s = s.Replace("left", "l");
            s = s.Replace(" ", string.Empty);
            useText.text = s;
        }
        if (useText.text.Contains("right"))
        {
            string s = useText.text;
            s = s.Replace("right", "r");
            s = s.Replace(" ", string.Empty);
            useText.text = s;
        }
        // Keeps the first five characters, so a name such as "Backspace" shows as "BACKS" and the
        // action word is dropped.
        useText.text = useText.text.Substring(0,5);
        useText.text = useText.text.ToUpper();

        // The same lower-case, shorten, cut and upper-case sequence repeats for sprint, special
        // and switch.
        sprintText.text = sprintText.text.ToLower();
        if (sprintText.text.Contains("left"))
        {
            string s = sprintText.text;
            s = s.Replace("left", "l");
            s = s.Replace(" ", string.Empty);
            sprintText.text = s;
        }
        if (sprintText.text.Contains("right"))
        {
            string s = sprintText.text;
            s = s.Replace("right", "r");
            s = s.Replace(" ", string.Empty);
            sprintText.text = s;
        }
        sprintText.text = sprintText.text.Substring(0,5);
        sprintText.text = sprintText.text.ToUpper();

        specialText.text = specialText.text.ToLower();
        if (specialText.text.Contains("left"))
        {
            string s = specialText.text;
            s = s.Replace("left", "l");
            s = s.Replace(" ", string.Empty);
            specialText.text = s;
        }
        if (specialText.text.Contains("right"))
        {
            string s = specialText.text;
            s = s.Replace("right", "r");
            s = s.Replace(" ", string.Empty);
            specialText.text = s;
        }
        specialText.text = specialText.text.Substring(0,5);
        specialText.text = specialText.text.ToUpper();

        switchText.text = switchText.text.ToLower();
        if (switchText.text.Contains("left"))
        {
            string s = switchText.text;
            s = s.Replace("left", "l");
            s = s.Replace(" ", string.Empty);
            switchText.text = s;
        }
        if (switchText.text.Contains("right"))
        {
            string s = switchText.text;
            s = s.Replace("right", "r");
            s = s.Replace(" ", string.Empty);
            switchText.text = s;
        }
        switchText.text = switchText.text.Substring(0,5);
        switchText.text = switchText.text.ToUpper();
    }

    public void InitializeJoyPad()
    {
        // Each binding name is turned into a sprite; a name that GetJoyPadControl does not know
        // leaves the image with a null sprite.
        string s = GetKeyboardControl(ButtonType.Use);
        useImg.sprite = GetJoyPadControl(s);
        s = GetKeyboardControl(ButtonType.Sprint);
        sprintImg.sprite = GetJoyPadControl(s);
        s = GetKeyboardControl(ButtonType.Special);
        specialImg.sprite = GetJoyPadControl(s);
        s = GetKeyboardControl(ButtonType.Switch);
        switchImg.sprite = GetJoyPadControl(s);

        useImg.enabled = true;
        sprintImg.enabled = true;
        specialImg.enabled = true;
        switchImg.enabled = true;
        
        useText.enabled = false;
        sprintText.enabled = false;
        specialText.enabled = false;
        switchText.enabled = false;

        // Shifts the panel 0.5 units along its own x axis, since Translate uses local space by
        // default; each call adds another shift.
        this.transform.Translate(new Vector3(0.5f,0,0));
    }

    /// <summary>
    /// Returns the first binding name of the action for a help slot, using the same action-to-slot
    /// pairing as InitializeKeyboard; "ERROR" comes back only for a value outside the enum.
    /// </summary>
    string GetKeyboardControl(ButtonType b)
    {
        string errorString = "ERROR";
        switch(b)
        {
            case ButtonType.Use:
                return set.cY.Bindings[0].Name;
            case ButtonType.Sprint:
                return set.cA.Bindings[0].Name;
            case ButtonType.Special:
                return set.cX.Bindings[0].Name;
            case ButtonType.Switch:
                return set.cB.Bindings[0].Name;
            case ButtonType.Start:
                return set.start.Bindings[0].Name;
            case ButtonType.Select:
                return set.select.Bindings[0].Name;
        }
        return errorString;
    }

    /// <summary>
    /// Matches the exact, case-sensitive binding name against Settings.metagame.buttonSprites: the
    /// face buttons use indices 0 to 3, the triggers 4 and 5, and the bumpers 6 and 7; any other
    /// name returns null.
    /// </summary>
    public static Sprite GetJoyPadControl(string s)
    {
        Sprite nullSprite = null;
        switch(s)
        {
            case "X":
                return Settings.metagame.buttonSprites[0];
            case "A":
                return Settings.metagame.buttonSprites[1];
            case "Y":
                return Settings.metagame.buttonSprites[2];
            case "B":
                return Settings.metagame.buttonSprites[3];
            case "Right Trigger":
                return Settings.metagame.buttonSprites[4];
            case "Left Trigger":
                return Settings.metagame.buttonSprites[5];
            case "Right Bumper":
                return Settings.metagame.buttonSprites[6];
            case "Left Bumper":
                return Settings.metagame.buttonSprites[7];
        }

        return nullSprite;
    }
}
