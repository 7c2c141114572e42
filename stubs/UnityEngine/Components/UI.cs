// Stand-in for Unity UI (uGUI) components and UnityEvent (plain: keep what is set, invoke listeners, draw nothing).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) => calls.Add(a);
		public void RemoveListener(UnityAction a) => calls.Remove(a);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		Color c = Color.white;
		public virtual Color color { get => c; set => c = value; }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		float v;
		/// <summary>
		/// Clamps as Unity does, but raises no onValueChanged event.
		/// </summary>
		public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class Toggle : Selectable { }

	public class InputField : Selectable
	{
		public string text = "";
	}
}
