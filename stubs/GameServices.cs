// Stand-in for the game-services plug-in (a sign-in and achievement service): it keeps and prints
// what it is told; it reaches no server.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// One per scene, made on first use.
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
	public static T instance {
		get {
			return FindObjectsOfType<T> ().FirstOrDefault () ?? new GameObject (typeof(T).Name).AddComponent<T> ();
		}
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public bool Connected;
	public List<string> Unlocked = new List<string> ();

	public void Connect () {
		Connected = true;
		Debug.Log ("game service: connected");
	}

	public void UnlockAchievement (string id) {
		Unlocked.Add (id);
		Debug.Log ("achievement unlocked: " + id);
	}
}
