/*
 * Holds damage and a type for the pet's fire collider beneath it.
 */
using UnityEngine;

public class PetFire : MonoBehaviour {
	public int Dam;
	public int Type;
}
