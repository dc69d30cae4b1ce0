using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Ch_Joystick : MonoBehaviour {
	// The action zone the player stands in, set by ActiveOnmenu.
	public ActiveOnmenu OnAction;

	// The action button opens the menu of that zone.
	public void ActionButton () {
		if (OnAction != null)
			OnAction.OnMenu ();
	}

	// 1 is a light shake and 2 a strong one.
	public void ShakeType (int n) {
		ProCamera2DShake.Instance.Shake (n == 2 ? "Strong" : "Light");
	}
}
