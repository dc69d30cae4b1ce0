using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;


/// <summary>
/// Copies the pause flag onto the camera blur on each fixed step, and leaves the blur as it is
/// while a ProCamera2D cinematic is active.
/// </summary>
public class BlurOnOff : MonoBehaviour {
	Pause pause0;
	UnityStandardAssets.ImageEffects.BlurOptimized Blur0;
	public ProCamera2DCinematics Cine;
	
	void Start () {
		pause0 = GameObject.Find ("Pausebutton").GetComponent<Pause> ();
		Blur0 = GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		Blur0.enabled = false;

		}

	void FixedUpdate ()
	{
		if (!Cine.IsActive)
			Blur0.enabled = pause0.PAUSE;
	}
}
