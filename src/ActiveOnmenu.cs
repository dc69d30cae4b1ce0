/*
 * Lets the player open a menu object while standing in this trigger. Entering registers this
 * component as the Ch_Joystick's OnAction, leaving clears it, and OnMenu restarts the target.
 */
using UnityEngine;

public class ActiveOnmenu : MonoBehaviour {
	public GameObject TargetObject;
	Ch_Joystick P0Component;

	// Use this for initialization
	void Start () {
		P0Component = GameObject.Find ("Player").GetComponent<Ch_Joystick> ();
	
	}
	
	void OnTriggerEnter2D (Collider2D other) { 
		if(other.gameObject.CompareTag("Player")) {
			
			P0Component.OnAction = GetComponent<ActiveOnmenu> ();
			
			
		}
		
		
	}

	void OnTriggerExit2D (Collider2D other) { 
		if(other.gameObject.CompareTag("Player")) {
			
			// Clears only if this is still the registered component, so another trigger the player
			// entered in the meantime keeps its hold.
			if (P0Component.OnAction == GetComponent<ActiveOnmenu> ())
				P0Component.OnAction = null;
			
			
		}
		
		
	}

		public void OnMenu(){
				// Turning the target off and then on runs its OnDisable and OnEnable, or simply
				// activates it if it was inactive.
				TargetObject.SetActive (false);
				TargetObject.SetActive (true);
		}
		
	}
