using UnityEngine;

public class Anticheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// When Unity reports a non-genuine build, this GameObject and its children are switched
		// off.
		if(Application.genuine == false)
			this.gameObject.SetActive(false);
	}
	

}
