/*
 * Runs a boss enemy: its HP, the damage it takes, knockback, death and loot. Awake builds the
 * damage-number HUD, labels the boss HP bar and creates three coin pools, and OnEnable resets HP,
 * the collider tag and cached components on each activation. OnTriggerEnter2D turns player hits
 * into damage by tag and passes it to Attacked. Attacked applies the element multiplier, updates
 * the text and bar, calls Dead at zero HP and pushes the body back. Dead switches cinematics,
 * signals the PlayMaker FSM and releases coins and items; hitbool, counted down in FixedUpdate,
 * blocks hits for a short time after each one.
 */
using UnityEngine;
using System.Collections;
using EZObjectPools;
using Com.LuisPedroFonseca.ProCamera2D;


public class BossBody : MonoBehaviour {

	/// <summary>
	/// Boss element 1 to 4 for the multiplier table in Attacked; any other value takes every hit at
	/// full damage.
	/// </summary>
	public int ElementType;
	//Coin
	public GameObject	C1;// coin
	public GameObject	C10;// coin
	public GameObject	C100;// coin
	/// <summary>
	/// Created in Awake from C1, C10 and C100 with ten objects each, replacing any value set in the
	/// Inspector.
	/// </summary>
	public EZObjectPool Coin1;
	public EZObjectPool Coin10;
	public EZObjectPool Coin100;

	//Coin

	public GameObject P0;
	public GameObject HUD;
	public int Money;
	public GameObject ITEM;
	
	public string dropname1;
	public string dropname2;
	public string dropname3;
	public string dropname4;
	public string dropname5;
	public int Droprate;
	GameObject M_hud;
	HUDText mText;
	HUDText mText2;
	
	public AudioClip Sword,Huhsound,AttackedSound,GoreSound,CritSound;
	
	public int EnemyHP;
	public int ATK,DEF;
	public int CurrentHP;
	public int AtkMovePow;
	/// <summary>
	/// MWP receives ATK as its Damage0 in OnEnable; Col's tag is saved in Awake, cleared on death
	/// and restored on enable.
	/// </summary>
	public GameObject MWP,Col;

	public PlayMakerFSM myFSM;
	DataManager DM;
	/// <summary>
	/// Set by Attacked and cleared by FixedUpdate; while it is true, every trigger branch ignores
	/// new hits.
	/// </summary>
	bool hitbool;
	float localTime;
	WaitForSeconds GG;
	UISlider HPbar;
	public GameObject FrozenEffect,HitEffect;

	Transform myTransform;
	Rigidbody2D myRigid2d;
	Vector3 Up3pos;
	AudioSource audioS;
	/// <summary>
	/// Y180 with Z1 turns the boss one way, and zero rotation with pos1 turns it the other; both
	/// keep the x and y scale read at enable time.
	/// </summary>
	Vector3 Y180,Z1,pos1;
	int CN0;
	Ch_Joystick C0;
	string OriginalTag;
	GameObject HPUI;
	public string BossName;
	public CinematicTarget CineTarget;
	public CinematicTarget CineTarget2;
	// Use this for initialization
	void Awake(){
	// Awake runs before OnEnable, so the HUD and the bar exist when OnEnable activates them. HPUI
	// is switched on only long enough to set its localized title.
	GameObject UIR = GameObject.Find("UI Root");
	M_hud = NGUITools.AddChild(UIR, HUD);
	M_hud.AddComponent<UIFollowTarget>().target = transform.FindChild("HUDPosition");
	mText = M_hud.GetComponentInChildren<HUDText>();
	mText2 = M_hud.transform.FindChild("HUD_M2").GetComponent<HUDText>();
	HPUI = GameObject.Find("BossUI").transform.FindChild("BossHP").gameObject;
		HPUI.SetActive(true);
		HPUI.transform.FindChild("Sprite").FindChild("Label").GetComponent<UILabel>().text = Localization.Get(BossName);
	HPbar = HPUI.GetComponent<UISlider>();

		OriginalTag = Col.tag;
	Coin1 = EZObjectPool.CreateObjectPool(C1, "Coins", 10, true, true, true);
		Coin10 = EZObjectPool.CreateObjectPool(C10, "Coins10", 10, true, true, true);
		Coin100 = EZObjectPool.CreateObjectPool(C100, "Coins100", 10, true, true, true);
		HPUI.SetActive(false);
	}

	void Start () {
		// Adds the intro target to the cinematic on the object named CINE and plays it; Dead later
		// swaps in CineTarget2.
		GameObject.Find("CINE").GetComponent<ProCamera2DCinematics>().CinematicTargets.Add(CineTarget);
		GameObject.Find("CINE").GetComponent<ProCamera2DCinematics>().Play();
	}

	void OnDisable(){
		FrozenEffect.SetActive(false);
		if(M_hud != null)
			M_hud.SetActive(false);
	}

	void OnEnable(){
		// Random.Range(0,10) gives an integer from 0 to 9, so z ranges from 0 to 6.3 in steps of
		// 0.7.
		transform.position = new Vector3(transform.position.x,transform.position.y,(Random.Range(0,10))*0.7f);
		Col.tag = OriginalTag;
		
		M_hud.SetActive(true);
		HPUI.SetActive(true);
		myTransform = transform;
		myRigid2d = gameObject.GetComponent<Rigidbody2D>();
		audioS = gameObject.GetComponent<AudioSource>();
		Up3pos = new Vector3(0,6,0);
		Y180 = new Vector3(0,-180,0);
		Z1 = new Vector3(transform.localScale.x,transform.localScale.y,-1);
		pos1 = new Vector3(transform.localScale.x,transform.localScale.y,1);
		MWP.GetComponent<Enemys>().Damage0 = ATK;

		P0 = GameObject.Find("Player");
		C0 = P0.GetComponent<Ch_Joystick>();
		CurrentHP = EnemyHP;
		HPbar.alpha = 1f;
		HPbar.value = 1f;
		DM = GameObject.Find ("IORoot").GetComponent<DataManager> ();
		GG = new WaitForSeconds(0.05f);
		// Random.Range(1,5) yields 1 to 4, so a Money of 250 becomes 275, 300, 325 or 350 coins.
		CN0 = Mathf.FloorToInt(Money*(1+(Random.Range(1,5)*0.1f)));
	}

	
	void SwordSound(){
		audioS.PlayOneShot(Sword,1);
		audioS.PlayOneShot(Huhsound,1);
	}
	
	
	void AtkMove(){
		// A negative z scale pushes right and any other pushes left, which matches the facing that
		// Attacked sets.
		if(myTransform.localScale.z < 0)
			myRigid2d.AddForce(Vector2.right * AtkMovePow);
		else
			myRigid2d.AddForce(Vector2.right * -AtkMovePow);
	}

	/// <summary>
	/// Pays CN0 out greedily in coins of 100, 10 and 1, one every 0.05 s: 235 gives two 100s, three
	/// 10s and five 1s over ten waits.
	/// </summary>
	IEnumerator CoinGen(){
		int CN = CN0;
		while(CN > 0){
				if(CN >= 100){
					CN -= 100;
					Coin100.TryGetNextObject(myTransform.position+Up3pos,Quaternion.identity);
				}
				
				else if(CN >= 10){
					CN -= 10;
					Coin10.TryGetNextObject(myTransform.position+Up3pos,Quaternion.identity);
				}
				
				else {
					CN--;
					Coin1.TryGetNextObject(myTransform.position+Up3pos,Quaternion.identity);
				}
			yield return GG;
			
		}	
		
	}
	
	public void Attacked(bool Cri,float CriVol, int Dam,Transform other, int UpPow, int BackPow, int AtkElType){
		HitEffect.SetActive(false);
		HitEffect.SetActive(true);
		audioS.PlayOneShot(AttackedSound,1);
		audioS.PlayOneShot(CritSound,CriVol);
		// Opens the hit window, which FixedUpdate closes after about ten fixed steps.
		hitbool = true;
		localTime = 1;
		float Pow;
		// A matching element halves damage, and each boss element takes 2x from one attack type
		// and 0.3x from another. Element 1 takes 2x from 3 and 0.3x from 4; element 2 from 4 and
		// 3; element 3 from 2 and 1; element 4 from 1 and 2. Type 0 and unknown types deal 1x.
		if(ElementType.Equals(1)){
			if(AtkElType.Equals(1))
				Pow=0.5f;
			else if(AtkElType.Equals(2))
				Pow=1f;
			else if(AtkElType.Equals(3))
				Pow=2f;
			else if(AtkElType.Equals(4))
				Pow=0.3f;
			else
				Pow = 1f;
			}else if(ElementType.Equals(2)){
				if(AtkElType.Equals(1))
					Pow=1f;
				else if(AtkElType.Equals(2))
					Pow=0.5f;
				else if(AtkElType.Equals(3))
					Pow=0.3f;
				else if(AtkElType.Equals(4))
					Pow=2f;
				else
					Pow = 1f;
			}else if(ElementType.Equals(3)){
				if(AtkElType.Equals(1))
					Pow=0.3f;
				else if(AtkElType.Equals(2))
					Pow=2f;
				else if(AtkElType.Equals(3))
					Pow=0.5f;
				else if(AtkElType.Equals(4))
					Pow=1f;
				else
					Pow = 1f;
			}else if(ElementType.Equals(4)){
				if(AtkElType.Equals(1))
					Pow=2f;
				else if(AtkElType.Equals(2))
					Pow=0.3f;
				else if(AtkElType.Equals(3))
					Pow=1f;
				else if(AtkElType.Equals(4))
					Pow=0.5f;
				else
					Pow = 1f;
			}else {
				Pow = 1f;
			}
		// The value is floored after scaling: Dam 55 gives 16 at 0.3x and 110 at 2x.
		int DD = Mathf.FloorToInt(Dam*Pow);
		CurrentHP-=DD;
		
		// Critical numbers go to the main HUD text with a stronger shake, and normal ones go to
		// HUD_M2.
		if(Cri){
			mText.Add(DD.ToString(), Color.white, 0f);
			C0.ShakeType(2);
		}else{
			C0.ShakeType(1);
			mText2.Add(DD.ToString(), Color.white, 0f);
		}
		HPbar.value = (float)CurrentHP/EnemyHP;
		// Dead runs before knockback, so a killing blow still pushes the body.
		if(CurrentHP <= 0)
		{Dead();}
		
		if (BackPow != 0) {
			myRigid2d.velocity = Vector2.zero;
			// Random.Range(1,5) gives 1 to 4, so a BackPow of 400 becomes 500, 600, 700 or 800.
			float POWW = BackPow + (BackPow * 0.25f) * Random.Range (1, 5);
			myRigid2d.AddForce (Vector3.up * UpPow);
			// Pushes the boss away from the hitter and, if it faced away, turns it so that a later
			// AtkMove lunges toward the hitter; at equal x it is pushed left.
			if(myTransform.position.x-other.transform.position.x <= 0){
				if (myTransform.localScale.z == 1) {
					myRigid2d.AddForce (Vector3.left * POWW);
					myTransform.localEulerAngles = Y180;
					myTransform.localScale = Z1;
				} else {
					myRigid2d.AddForce (Vector3.left * POWW);
				}
			}else{
				if (myTransform.localScale.z == -1) {
					myRigid2d.AddForce (Vector3.right * POWW);
					myTransform.localEulerAngles = Vector3.zero;
					myTransform.localScale = pos1;
				} else {
					myRigid2d.AddForce (Vector3.right * POWW);
				}
				
			}
			
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) {
	
			
			
				
				// Each branch needs its tag, a closed hit window and HP above zero; Attacked sets
				// hitbool, so one contact counts as only one hit.
				if (other.gameObject.CompareTag ("minibomb") && hitbool == false && CurrentHP >0) {
				// The DEX factor is 1 + rDEX*(1 + rDEX*0.005)*0.01, so an rDEX of 20 gives 1.22;
				// the result is then scaled by an integer 90 to 109 percent.
				int Dam0 = Mathf.FloorToInt(other.GetComponentInParent<ThrowBomb> ().Dam *  (1+DM.rDEX * (1+DM.rDEX*0.005f) * 0.01f) * Random.Range (90, 110) * 0.01f);
				
				Attacked (true,0.5f, Dam0, other.transform, 0, 400, 1);
									
				}
						if (other.gameObject.CompareTag ("Magic") && hitbool == false && CurrentHP >0) {
								// Magic with a MagicUrn uses the urn's Type as the element, and
								// type 4 also launches the boss upward with a force of 1000. Any
								// other Magic source is read as PetFire, with a knockback of 30.
								if (other.GetComponentInParent<MagicUrn> () != null) {
										int Dam0 = Mathf.FloorToInt (other.GetComponentInParent<MagicUrn> ().Dam * (1+DM.rDEX * (1+DM.rDEX*0.005f) * 0.01f) * Random.Range (90, 110) * 0.01f);
										int ty = other.GetComponentInParent<MagicUrn> ().Type;
										if (ty.Equals (4)) {
												Attacked (true,0.6f,Dam0, other.transform, 1000, 400, 4);
										} else if (ty.Equals (3)) {
												Attacked (true,0.6f,Dam0, other.transform, 0, 400, 3);
												// Type 3 restarts the frozen effect and, if the boss
												// survived, sends "Attacked" to the FSM.
												FrozenEffect.SetActive (false);
												FrozenEffect.SetActive (true);
												if (CurrentHP > 0)
														myFSM.SendEvent ("Attacked");
										} else if (ty.Equals (2)) {
												Attacked (true,0.6f,Dam0, other.transform, 0, 400, 2);
										} else if (ty.Equals (1)) {
												Attacked (true,0.6f,Dam0, other.transform, 0, 400, 1);
										} else {
												Attacked (true,0.6f,Dam0, other.transform, 0, 400, 0);
										}
								} else {
											int Dam0 = Mathf.FloorToInt (other.GetComponentInParent<PetFire> ().Dam * (1+DM.rDEX * (1+DM.rDEX*0.005f) * 0.01f) * Random.Range (90, 110) * 0.01f);
											int ty = other.GetComponentInParent<PetFire> ().Type;
											if (ty.Equals (4)) {
													Attacked (true,0.6f,Dam0, other.transform, 0, 30, 4);
											} else if (ty.Equals (3)) {
													Attacked (true,0.6f,Dam0, other.transform, 0, 30, 3);
													FrozenEffect.SetActive (false);
													FrozenEffect.SetActive (true);
													if (CurrentHP > 0)
															myFSM.SendEvent ("Attacked");
											} else if (ty.Equals (2)) {
													Attacked (true,0.6f,Dam0, other.transform, 0, 30, 2);
											} else if (ty.Equals (1)) {
													Attacked (true,0.6f,Dam0, other.transform, 0, 30, 1);
											} else {
													Attacked (true,0.6f,Dam0, other.transform, 0, 30, 0);
											}
									}
						}
						if (other.gameObject.CompareTag ("Throwing") && hitbool == false && CurrentHP >0) {
								// Throwing has a base of 80 to 119, scaled by the DEX factor, with
								// no element.
								int Dam0 = Mathf.FloorToInt(Random.Range (80, 120) *  (1+DM.rDEX * (1+DM.rDEX*0.005f) * 0.01f));
								Attacked (true,0.3f, Dam0, other.transform, 0, 300,0);
								
						}
				
			
			
	
				if (other.gameObject.CompareTag ("Weapon") && hitbool == false && CurrentHP >0) {
						
								// A roll of 0 to 99 that falls below rCrit is a crit, so an rCrit
								// of 25 gives a 25 percent chance.
								if (Random.Range (0, 100) >= DM.rCrit) {

									// The defense factor is (4000+d)/(4000+10d) with d = DEF-PEN.
									// A d of 400 gives 4400/8000 = 0.55, so an rATK of 100 hits
									// for 49 to 54 before element scaling. The crit branch floors
									// first and then doubles.
									int Dam0 = Mathf.FloorToInt(DM.rATK * ((4000f+DEF-DM.PEN)/(4000f+((DEF-DM.PEN)*10))) * (Random.Range (90, 100) * 0.01f));
									Attacked (false,0.3f,Dam0, other.transform, 0, 0, DM.CurrentElement);
								} else {
										int Dam0 = 2*Mathf.FloorToInt(DM.rATK * ((4000f+DEF-DM.PEN)/(4000f+((DEF-DM.PEN)*10))) * (Random.Range (90, 100) * 0.01f));
										audioS.PlayOneShot(CritSound,1);
										Attacked (true,0.5f,Dam0, other.transform, 0, 0, DM.CurrentElement);
								}
								
								
				}
				
		
		}
		
		/// <summary>
		/// Swaps to the outro cinematic, untags Col, signals the FSM, calls Pop on the PopUpButton,
		/// hides the HP bar and starts the coin and item drops.
		/// </summary>
		void Dead(){
		GameObject.Find("CINE").GetComponent<ProCamera2DCinematics>().CinematicTargets.Clear();
		GameObject.Find("CINE").GetComponent<ProCamera2DCinematics>().CinematicTargets.Add(CineTarget2);
		GameObject.Find("CINE").GetComponent<ProCamera2DCinematics>().Play();
		C0.ShakeType(1);
		Col.tag = "Untagged";
		myFSM.SendEvent("Dead");
		GetComponent<PopUpButton>().Pop();
		HPbar.alpha = 0;
		StartCoroutine(CoinGen());
		GenItems();	
		}
		
		
		void GenItems(){
		
		if(dropname1 != string.Empty){
			// Each non-empty slot gets its own roll, so with a Droprate of 30 each slot has a 30
			// percent chance and several items can drop at once, each 6 units above the boss.
			if(Random.Range(0,100)<Droprate){
			
				GameObject thecube = Instantiate(ITEM, myTransform.position+Up3pos , Quaternion.identity) as GameObject;
				thecube.GetComponent<GetEquipment>().sprite.SetSprite(dropname1);
			
			}
		}
		
		if(dropname2 != string.Empty){
			if(Random.Range(0,100)<Droprate){
			
				GameObject thecube = Instantiate(ITEM, myTransform.position+Up3pos, Quaternion.identity) as GameObject;
				thecube.GetComponent<GetEquipment>().sprite.SetSprite(dropname2);
				
			}
		}
		
		if(dropname3 != string.Empty){
			if(Random.Range(0,100)<Droprate){
			
				GameObject thecube = Instantiate(ITEM, myTransform.position+Up3pos, Quaternion.identity) as GameObject;
				thecube.GetComponent<GetEquipment>().sprite.SetSprite(dropname3);
				
			}
		}
		
		if(dropname4 != string.Empty){
			if(Random.Range(0,100)<Droprate){
			
				GameObject thecube = Instantiate(ITEM, myTransform.position+Up3pos, Quaternion.identity) as GameObject;
				thecube.GetComponent<GetEquipment>().sprite.SetSprite(dropname4);
				
			}
		}
		
		if(dropname5 != string.Empty){
			if(Random.Range(0,100)<Droprate){
			
				GameObject thecube = Instantiate(ITEM, myTransform.position+Up3pos, Quaternion.identity) as GameObject;
				thecube.GetComponent<GetEquipment>().sprite.SetSprite(dropname5);
			
			}
		}
		}
	
	/// <summary>
	/// Lowers localTime from 1 by 0.1 per fixed step and clears hitbool after about ten steps.
	/// </summary>
	void FixedUpdate () {
		if(hitbool){
					localTime -= 0.1f;
					if(localTime <=0 )
						hitbool = false;
			}
	}
}
