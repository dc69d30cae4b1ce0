/*
 * Holds damage and a type for the magic collider set beneath it.
 */
using UnityEngine;

public class MagicUrn : MonoBehaviour {
	public int Dam;
	public int Type;
}
