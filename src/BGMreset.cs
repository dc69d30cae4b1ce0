/*
 * On an NGUI click, sets the mixer's exposed "BgmVol" parameter to 0 dB when DM.bgmBool is true,
 * or to -80 dB otherwise, which mutes it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BGMreset : MonoBehaviour {
	DataManager DM;
	public AudioMixer Mixer;
	// Use this for initialization
	void Start () {
		DM = GameObject.Find ("IORoot").GetComponent<DataManager> ();
	}
	
	void OnClick () {
	
		if (DM.bgmBool)
				Mixer.SetFloat ("BgmVol", 0f);
		else
				Mixer.SetFloat ("BgmVol", -80f);
	
	}
}
