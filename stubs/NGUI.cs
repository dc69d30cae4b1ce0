// Stand-in for NGUI, the asset-store UI plug-in: only the members the scripts call. It keeps the
// values a widget would show; it draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIProgressBar : MonoBehaviour {
	float v;
	public float alpha = 1f;

	// Kept within 0..1.
	public float value {
		get { return v; }
		set { v = Math.Clamp (value, 0f, 1f); }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour {
	public UIProgressBar horizontalScrollBar;
}

public static class UICamera {
	public enum ControlScheme { Mouse, Touch, Controller }

	public static ControlScheme currentScheme;
}

public static class NGUITools {
	public static GameObject AddChild (GameObject parent, GameObject prefab) {
		return UnityEngine.Object.Spawn (prefab, parent.transform);
	}
}

public class UIFollowTarget : MonoBehaviour {
	public Transform target;

	void FixedUpdate () {
		transform.position = target.position;
	}
}

public static class Localization {
	public static Dictionary<string, string> dictionary = new Dictionary<string, string> ();

	public static string Get (string key) {
		return dictionary.TryGetValue (key, out var text) ? text : key;
	}
}

public class HUDText : MonoBehaviour {
	public List<string> shown;

	// A new list on waking, so a copy does not share its prefab's.
	void Awake () {
		shown = new List<string> ();
	}

	public void Add (object text, Color color, float stayDuration) {
		shown.Add (text.ToString ());
	}
}
