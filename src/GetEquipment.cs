/*
 * A dropped item; its sprite's name tells which item it is.
 */
using UnityEngine;

public class GetEquipment : MonoBehaviour {
	public tk2dSprite sprite;
}
