/*
 * Defines InControl action sets for four-way movement. Each set creates left, right, up and down
 * actions, combines them into horizontal and vertical axes, and binds every direction to an arrow
 * key and the matching D-pad direction. The wrapper constructs only a Keyboard1 set.
 */
using InControl;

public class InControlBindings
{
	public Keyboard1 keyboard1;

	public InControlBindings()
	{
		keyboard1 = new Keyboard1();
	}

	public class Keyboard1 : PlayerActionSet
	{
		public PlayerAction left;
		public PlayerAction right;
		public PlayerAction up;
		public PlayerAction down;
		public PlayerOneAxisAction horizontal;
		public PlayerOneAxisAction vertical;

		public Keyboard1()
		{
			left = CreatePlayerAction("Move Left");
			right = CreatePlayerAction("Move Right");
			up = CreatePlayerAction("Move Up");
			down = CreatePlayerAction("Move Down");
			// The first action is the negative side of the axis, so left and down read as -1 and
			// right and up as +1.
			horizontal = CreateOneAxisPlayerAction(left, right);
			vertical = CreateOneAxisPlayerAction(down, up);
			left.AddDefaultBinding(Key.LeftArrow);
			left.AddDefaultBinding(InputControlType.DPadLeft);
			right.AddDefaultBinding(Key.RightArrow);
			right.AddDefaultBinding(InputControlType.DPadRight);
			up.AddDefaultBinding(Key.UpArrow);
			up.AddDefaultBinding(InputControlType.DPadUp);
			down.AddDefaultBinding(Key.DownArrow);
			down.AddDefaultBinding(InputControlType.DPadDown);
		}
	}

	/// <summary>
	/// Creates the same four actions, the same axes and the same default bindings as Keyboard1.
	/// </summary>
	public class JoyPad1 : PlayerActionSet
	{
		public PlayerAction left;
		public PlayerAction right;
		public PlayerAction up;
		public PlayerAction down;
		public PlayerOneAxisAction horizontal;
		public PlayerOneAxisAction vertical;

		public JoyPad1()
		{
			left = CreatePlayerAction("Move Left");
			right = CreatePlayerAction("Move Right");
			up = CreatePlayerAction("Move Up");
			down = CreatePlayerAction("Move Down");
			horizontal = CreateOneAxisPlayerAction(left, right);
			vertical = CreateOneAxisPlayerAction(down, up);
			left.AddDefaultBinding(Key.LeftArrow);
			left.AddDefaultBinding(InputControlType.DPadLeft);
			right.AddDefaultBinding(Key.RightArrow);
			right.AddDefaultBinding(InputControlType.DPadRight);
			up.AddDefaultBinding(Key.UpArrow);
			up.AddDefaultBinding(InputControlType.DPadUp);
			down.AddDefaultBinding(Key.DownArrow);
			down.AddDefaultBinding(InputControlType.DPadDown);
		}
	}
}
