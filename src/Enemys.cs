/*
 * Holds one damage number; the scene puts it on the boss's MWP child.
 */
using UnityEngine;

public class Enemys : MonoBehaviour {
	public int Damage0;
}
