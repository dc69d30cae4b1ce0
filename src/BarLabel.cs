/*
 * Drives an HP or SP slider and its "current/max" label from DataManager on each fixed step; the
 * HP variant also has a trailing second bar.
 */
using UnityEngine;

public class BarLabel : MonoBehaviour {
	UILabel LB;
	DataManager DM;
	UISlider Bar;
	UISlider Bar2;
	
	// Use this for initialization
	void Start () {
		LB = gameObject.GetComponent<UILabel>();
		DM = GameObject.Find ("IORoot").GetComponent<DataManager> ();
		Bar = transform.parent.gameObject.GetComponent<UISlider>();
		if(HPBar){ 
		Bar.value = DM.HPF;
			Bar2 =transform.FindChild("HpBar2").GetComponent<UISlider>();
			Bar2.value = Bar.value;
		}else{ 
			// SP mode refills SP to rSP at start, and Regen does the same for HP.
			DM.CurrentSP = DM.rSP;
			DM.SPF = 1f;
		Bar.value = 1f;
		}
		
		if(Regen){
			DM.CurrentHP = DM.rHP;
			DM.HPF = 1f;
			Bar.value = 1f;
		}
		
		
	}
	
	void Refresh () {
		if (HPBar) {
						LB.text = DM.CurrentHP + "/" + DM.rHP;
			// After a drop, Bar2 drains by 0.005 per step to show the lost amount; a fall from 1
			// to 0.6 trails for 80 steps.
			if(Bar2.value > Bar.value)
				Bar2.value -= 0.005f;
			else 
				Bar2.value = Bar.value;
			
			// The main bar climbs 0.01 per step toward the fraction but snaps down at once.
			if(Bar.value < DM.HPF)
				Bar.value +=0.01f;				
			else	
			Bar.value = DM.HPF;
				
				
		}else {
						LB.text = DM.CurrentSP + "/" + DM.rSP;
			if(Bar.value < DM.SPF)
				Bar.value +=0.01f;				
			else	
			Bar.value = DM.SPF;
		}
	}

	
	void FixedUpdate () {
		Refresh ();
	}
	
	public bool HPBar;
	public bool Regen;
	
}
