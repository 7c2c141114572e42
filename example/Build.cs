// Small makers the host's scene builders use for the plain objects a Unity scene file would hold.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build {
	/// <summary>
	/// Makes a named object; SetParent with worldPositionStays false keeps the object's default
	/// local position, rotation and scale under the parent instead of keeping its world pose, and a
	/// null tag leaves the tag unchanged.
	/// </summary>
	public static GameObject Go(string name, Transform parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent, false);
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	/// <summary>
	/// Shorthand for a fresh object that carries one component T, with the object reached through
	/// the returned component.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null) where T : Component {
		return Go(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The RectTransform is given at creation, so the cast on return holds; with active false the
	/// object is turned off right after parenting, so components added to it later stay asleep
	/// until it is shown.
	/// </summary>
	public static RectTransform Ui(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return (RectTransform)go.transform;
	}

	public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "") {
		TextMeshProUGUI t = Ui(name, parent).gameObject.AddComponent<TextMeshProUGUI>();
		t.text = text;
		return t;
	}

	public static Text Txt(string name, Transform parent, string text = "") {
		Text t = Ui(name, parent).gameObject.AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Each image gets a Sprite object of its own, so callers can name its sprite straight away, as
	/// the globe's airport tags do.
	/// </summary>
	public static Image Img(string name, Transform parent, bool active = true) {
		Image i = Ui(name, parent, active).gameObject.AddComponent<Image>();
		i.sprite = new Sprite();
		return i;
	}

	// A button with an Image, a "label" text child and its onClick handler.
	public static RectTransform Btn(string name, Transform parent, string label, UnityAction onClick = null) {
		// A null label makes no "label" child, and a null onClick leaves the button without a
		// listener.
		RectTransform rt = Ui(name, parent);
		rt.gameObject.AddComponent<Image>();
		Button b = rt.gameObject.AddComponent<Button>();
		if (onClick != null) {
			b.onClick.AddListener(onClick);
		}
		if (label != null) {
			Tmp("label", rt, label);
		}
		return rt;
	}

	public static Slider Sld(string name, Transform parent, float min, float max) {
		Slider s = Ui(name, parent).gameObject.AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		return s;
	}

	/// <summary>
	/// Adds the source to the given object rather than to a new one, and gives it a fresh clip, so
	/// no source built here has a null clip.
	/// </summary>
	public static AudioSource Audio(GameObject go) {
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip();
		return a;
	}
}
