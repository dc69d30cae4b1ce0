/*
 * Unlocks game-service achievements by polling saved progress. Start gets the DataManager on this
 * object and starts a coroutine that connects to UM_GameServiceManager after three seconds.
 * FixedUpdate then checks on every physics step whether all flags of an equipment set are true, or
 * whether DM.MapOpen has reached a threshold, and sends the matching achievement ID. A private
 * bool per achievement latches after the first unlock, so each ID is sent at most once while this
 * component lives. The latches are not saved, so after a restart a condition that is already met
 * is sent again once.
 */
using UnityEngine;
using System.Collections;

public class AchiveManager : MonoBehaviour
{
    /// <summary>
    /// Read on every fixed step and assigned in Start, which Unity runs before this object's first
    /// FixedUpdate.
    /// </summary>
    private DataManager DM;
    /// <summary>
    /// Latch flags: each stays false until its UnlockAchievement call has been made, then turns
    /// true so that check is skipped from then on.
    /// </summary>
    private bool armor;
    private bool boots;
    private bool helmet;
    private bool shield;
    
    private bool sword;
    private bool spear;
    private bool dagger;
    private bool mace;
    private bool axe;
    
    /// <summary>
    /// Latches for the map-progress achievements, one per MapOpen threshold checked in FixedUpdate.
    /// </summary>
    private bool bs1;
    private bool bs2;
    private bool bs3;
    private bool bs4;
    private bool bs5;
    private bool bs6;
    private bool bs7;
    



// Use this for initialization
void Start () {

	StartCoroutine(ConnectTimer());
DM = GetComponent<DataManager>();



	
}

public IEnumerator ConnectTimer(){
// WaitForSeconds counts scaled game time, so a Time.timeScale of zero would hold the Connect call
// back.
yield return new WaitForSeconds(3f);
        SA_Singleton<UM_GameServiceManager>.instance.Connect();
}	


void FixedUpdate () {
	if (armor == false){
		// Armor needs all nine flags, helmet eleven, shield ten and each weapon set eight; a
		// single false flag leaves the check open for the next step.
		if(DM.Armor1 && DM.Armor2 && DM.Armor3 && DM.Armor4 && DM.Armor5 && DM.Armor6 && DM.Armor7 && DM.Armor8 && DM.Armor9){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("armor");
            armor = true;
		}
		}
	if (helmet == false){
		if(DM.Helmet1 && DM.Helmet2 && DM.Helmet3 && DM.Helmet4 && DM.Helmet5 && DM.Helmet6 && DM.Helmet7 && DM.Helmet8 && DM.Helmet9 && DM.Helmet10 && DM.Helmet11){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("helmet");
            helmet = true;
		}
		}
	if (boots == false){
		if(DM.Boot1 && DM.Boot2 && DM.Boot3 && DM.Boot4 && DM.Boot5 && DM.Boot6 && DM.Boot7 && DM.Boot8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("boots");
            boots = true;
		}
		}
	if (shield == false){
		if(DM.Shield1 && DM.Shield2 && DM.Shield3 && DM.Shield4 && DM.Shield5 && DM.Shield6 && DM.Shield7 && DM.Shield8 && DM.Shield9 && DM.Shield10){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("shield");
            shield = true;
		}
		}
	if (axe == false){
		if(DM.Axe1 && DM.Axe2 && DM.Axe3 && DM.Axe4 && DM.Axe5 && DM.Axe6 && DM.Axe7 && DM.Axe8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("axe");
            axe = true;
		}
		}
	if (dagger == false){
		if(DM.Dagger1 && DM.Dagger2 && DM.Dagger3 && DM.Dagger4 && DM.Dagger5 && DM.Dagger6 && DM.Dagger7 && DM.Dagger8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("dagger");
            dagger = true;
		}
		}
	if (mace == false){
		if(DM.Mace1 && DM.Mace2 && DM.Mace3 && DM.Mace4 && DM.Mace5 && DM.Mace6 && DM.Mace7 && DM.Mace8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("mace");
            mace = true;
		}
		}
	if (spear == false){
		if(DM.Spear1 && DM.Spear2 && DM.Spear3 && DM.Spear4 && DM.Spear5 && DM.Spear6 && DM.Spear7 && DM.Spear8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("spear");
            spear = true;
		}
		}
	if (sword == false){
		if(DM.Sword1 && DM.Sword2 && DM.Sword3 && DM.Sword4 && DM.Sword5 && DM.Sword6 && DM.Sword7 && DM.Sword8){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("sword");
            sword = true;
		}
		}
	
	
	
	if (bs1 == false){
		// The thresholds rise 4, 6, 9, 11, 14, 18, 21; with MapOpen at 10, killboss1 to killboss3
		// all unlock on the same step and the rest stay pending.
		if(DM.MapOpen >= 4){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss1");
            bs1 = true;
		}
		}
	if (bs2 == false){
		if(DM.MapOpen >= 6){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss2");
            bs2 = true;
		}
		}
	if (bs3 == false){
		if(DM.MapOpen >= 9){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss3");
            bs3 = true;
		}
		}
	if (bs4 == false){
		if(DM.MapOpen >= 11){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss4");
            bs4 = true;
		}
		}
	if (bs5 == false){
		if(DM.MapOpen >= 14){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss5");
            bs5 = true;
		}
		}
	if (bs6 == false){
		if(DM.MapOpen >= 18){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("killboss6");
            bs6 = true;
		}
		}
	if (bs7 == false){
		if(DM.MapOpen >= 21){
        SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement("allkill");
            bs7 = true;
		}
		}
	
	


	
}

}
