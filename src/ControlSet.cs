/*
 * Builds InControl action sets for one player: four directional actions combined into a two-axis
 * move, four face-button actions, and start and select. The parameterless constructor binds
 * gamepad controls on a fresh device. The numbered constructor picks a layout: 0 and 5 are two
 * keyboard layouts, each on its own fresh device, and 1 to 4 bind gamepad controls to the device
 * passed in. Each action gets one default binding, and control_help displays each action by the
 * name of its first binding.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControlSet : PlayerActionSet
{
    /// <summary>
    /// Directional actions; move reads them as its axes, so rebinding any of these also changes
    /// move.
    /// </summary>
    public PlayerAction left;
    public PlayerAction right;
    public PlayerAction up;
    public PlayerAction down;
    /// <summary>
    /// Composite of the four directions, with left/right as the X axis and down/up as the Y axis;
    /// it has no bindings of its own.
    /// </summary>
    public PlayerTwoAxisAction move;

    /// <summary>
    /// Face-button actions; control_help shows cY as use, cA as sprint, cX as special and cB as
    /// switch.
    /// </summary>
    public PlayerAction cX;
    public PlayerAction cY;
    public PlayerAction cB;
    public PlayerAction cA;

    public PlayerAction start;
    public PlayerAction select;

    public ControlSet()
    {
        Device = new InputDevice();

        left = CreatePlayerAction("Move Left");
        right = CreatePlayerAction("Move Right");
        up = CreatePlayerAction("Move Up");
        down = CreatePlayerAction("Move Down");

        cX = CreatePlayerAction("X");
        cY = CreatePlayerAction("Y");
        cA = CreatePlayerAction("B");
        cB = CreatePlayerAction("A");

        select = CreatePlayerAction("Select");
        start = CreatePlayerAction("Start");

        left.AddDefaultBinding(InputControlType.LeftStickLeft);
        right.AddDefaultBinding(InputControlType.LeftStickRight);
        up.AddDefaultBinding(InputControlType.LeftStickUp);
        down.AddDefaultBinding(InputControlType.LeftStickDown);

        cX.AddDefaultBinding(InputControlType.Action3);
        cY.AddDefaultBinding(InputControlType.Action4);
        cA.AddDefaultBinding(InputControlType.Action1);
        cB.AddDefaultBinding(InputControlType.Action2);

        select.AddDefaultBinding(InputControlType.Select);
        start.AddDefaultBinding(InputControlType.Start);

        // Built only after the four directions exist, because the two-axis action is composed from
        // them; the argument order is negative X, positive X, negative Y, positive Y, so down is
        // negative Y and up is positive Y.
        move = CreateTwoAxisPlayerAction(this.left, this.right, this.down, this.up);
    }

    /// <summary>
    /// controlNo picks the layout, and the device argument is used only by cases 1 to 4. Any other
    /// number matches no case, so no actions are created and every action field stays null.
    /// </summary>
    public ControlSet(int controlNo, InputDevice i = null)
    {
        switch(controlNo)
        {
            //keyset
            case 0:
                Device = new InputDevice();
                Debug.Log("Keyboard added 1");

                // Listening for a new binding ignores controllers and accepts a lone modifier such
                // as Right Alt as a key in its own right, which matches the modifier defaults
                // given to X and Y below.
                ListenOptions = new BindingListenOptions();
                ListenOptions.IncludeControllers = false;
                ListenOptions.IncludeModifiersAsFirstClassKeys = true;

                left = CreatePlayerAction("Move Left");
                right = CreatePlayerAction("Move Right");
                up = CreatePlayerAction("Move Up");
                down = CreatePlayerAction("Move Down");

                cX = CreatePlayerAction("X");
                cY = CreatePlayerAction("Y");
                cA = CreatePlayerAction("B");
                cB = CreatePlayerAction("A");

                select = CreatePlayerAction("Select");
                start = CreatePlayerAction("Start");

                left.AddDefaultBinding(Key.LeftArrow);
                right.AddDefaultBinding(Key.RightArrow);
                up.AddDefaultBinding(Key.UpArrow);
                down.AddDefaultBinding(Key.DownArrow);
                move = CreateTwoAxisPlayerAction(this.left, this.right, this.down, this.up);

                cX.AddDefaultBinding(Key.RightAlt);
                cY.AddDefaultBinding(Key.RightControl);
                cA.AddDefaultBinding(Key.Return);
                cB.AddDefaultBinding(Key.Backspace);

                select.AddDefaultBinding(Key.None);
                start.AddDefaultBinding(Key.None);
                break;

            //first joypad
            case 1: case 2: case 3: case 4:
                // Uses the caller's device, so the four joypad slots differ only in which device
                // each one was given.
                Device = i;

                ListenOptions = new BindingListenOptions();
                // When a joypad set listens for a new binding, keyboard keys are ignored.
                ListenOptions.IncludeKeys = false;

                left = CreatePlayerAction("Move Left");
                right = CreatePlayerAction("Move Right");
                up = CreatePlayerAction("Move Up");
                down = CreatePlayerAction("Move Down");

                cX = CreatePlayerAction("X");
                cY = CreatePlayerAction("Y");
                cA = CreatePlayerAction("B");
                cB = CreatePlayerAction("A");

                select = CreatePlayerAction("Select");
                start = CreatePlayerAction("Start");

                left.AddDefaultBinding(InputControlType.LeftStickLeft);
                right.AddDefaultBinding(InputControlType.LeftStickRight);
                up.AddDefaultBinding(InputControlType.LeftStickUp);
                down.AddDefaultBinding(InputControlType.LeftStickDown);
                move = CreateTwoAxisPlayerAction(this.left, this.right, this.down, this.up);

                // X and Y map to Action4 and Action3 here, the reverse of the parameterless
                // constructor, and select binds Back instead of Select.
                cX.AddDefaultBinding(InputControlType.Action4);
                cY.AddDefaultBinding(InputControlType.Action3);
                cA.AddDefaultBinding(InputControlType.Action1);
                cB.AddDefaultBinding(InputControlType.Action2);

                select.AddDefaultBinding(InputControlType.Back);
                start.AddDefaultBinding(InputControlType.Start);
                break;

            //second set - keyboard
            case 5:
                Device = new InputDevice();
                Debug.Log("Keyboard added 2");

                ListenOptions = new BindingListenOptions();
                ListenOptions.IncludeControllers = false;
                ListenOptions.IncludeModifiersAsFirstClassKeys = true;

                left = CreatePlayerAction("Move Left");
                right = CreatePlayerAction("Move Right");
                up = CreatePlayerAction("Move Up");
                down = CreatePlayerAction("Move Down");

                cX = CreatePlayerAction("X");
                cY = CreatePlayerAction("Y");
                cA = CreatePlayerAction("B");
                cB = CreatePlayerAction("A");

                select = CreatePlayerAction("Select");
                start = CreatePlayerAction("Start");

                // None of these keys overlap the arrow-key layout of set 0, so both keyboard sets
                // can be used on one keyboard at the same time.
                left.AddDefaultBinding(Key.A);
                right.AddDefaultBinding(Key.D);
                up.AddDefaultBinding(Key.W);
                down.AddDefaultBinding(Key.S);
                move = CreateTwoAxisPlayerAction(this.left, this.right, this.down, this.up);

                cX.AddDefaultBinding(Key.Backslash);
                cY.AddDefaultBinding(Key.Q);
                cA.AddDefaultBinding(Key.Key1);
                cB.AddDefaultBinding(Key.Tab);

                select.AddDefaultBinding(Key.None);
                start.AddDefaultBinding(Key.None);
                break;
        }
    }
}
