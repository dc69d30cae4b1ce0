using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Ch_Joystick : MonoBehaviour {
	// The action zone the player stands in, set by ActiveOnmenu.
	public ActiveOnmenu OnAciton;

	// The action button opens the menu of that zone.
	public void ActionButton () {
		if (OnAciton != null)
			OnAciton.OnMenu ();
	}

	// 1 is a light shake and 2 a strong one.
	public void ShakeType (int n) {
		ProCamera2DShake.Instance.Shake (n == 2 ? "Strong" : "Light");
	}
}
