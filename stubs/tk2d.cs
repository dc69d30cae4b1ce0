// Stand-in for 2D Toolkit, the asset-store sprite plug-in: a sprite keeps the name it is set to.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;

	public void SetSprite (string name) {
		spriteName = name;
	}
}
