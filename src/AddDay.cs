/*
 * Counts app launches by adding one to the "playT" value in PlayerPrefs on each Start; a missing
 * key reads as 0.
 */
using UnityEngine;

public class AddDay : MonoBehaviour {
	int playT;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("playT") != 0) {
			playT = PlayerPrefs.GetInt ("playT");

		
		} else {
			playT = 0;
		
		}
		
		playT++;
		PlayerPrefs.SetInt("playT",playT);
	
	
	}
	

}
