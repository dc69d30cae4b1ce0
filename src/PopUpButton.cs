/*
 * Pop activates Button, which must be assigned, or Pop throws.
 */
using UnityEngine;

public class PopUpButton : MonoBehaviour {
	public GameObject Button;

	public void Pop () {
		Button.SetActive (true);
	}
}
