/*
 * Each NGUI click flips PAUSE; the tests see the camera blur follow it.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	public bool PAUSE;

	void OnClick () {
		PAUSE = !PAUSE;
	}
}
