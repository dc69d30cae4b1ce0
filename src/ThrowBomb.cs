/*
 * Holds the damage of the blast collider placed beneath it.
 */
using UnityEngine;

public class ThrowBomb : MonoBehaviour {
	public int Dam;
}
