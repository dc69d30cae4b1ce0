// Stand-in for PlayMaker, the asset-store state-machine plug-in: an FSM that keeps the events sent
// to it. It runs no states.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour {
	public List<string> Events = new List<string> ();

	public void SendEvent (string eventName) {
		Events.Add (eventName);
	}
}
