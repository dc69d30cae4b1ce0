/*
 * Shows a localized rate-us dialog once the saved launch count playT exceeds AskDay and no final
 * answer is stored under "didReview".
 */
using UnityEngine;


public class AskReview : MonoBehaviour {
	DataManager DM;
	 public int AskDay;
	public int did;
	int playT;
	// Use this for initialization
	void Start () {
		DM = GameObject.Find("IORoot").GetComponent<DataManager>();
		// GetInt returns 0 for a missing key, so a fresh install and a stored 0 both leave did at
		// 0.
		if (PlayerPrefs.GetInt("didReview") != 0) {
			did = PlayerPrefs.GetInt ("didReview");
				Debug.Log ("ask2");
				

		} else {
			did = 0;
				Debug.Log ("ask2-1");
		}

		if (PlayerPrefs.GetInt ("playT") != 0) {
				playT = PlayerPrefs.GetInt ("playT");
		
		} else {
				playT = 0;
				PlayerPrefs.SetInt ("playT", playT);
		}

		
		// With AskDay 3, the dialog first appears when playT reads 4, and it appears again on
		// later starts until an answer of 1 is stored.
		if (did == 0 && playT > AskDay)
			Ask ();

	}
	
	void Ask(){
Debug.Log ("ask3");
            MobileNativeRateUs rateUsActions;
            // Korean and Japanese get their own texts and button labels; any other DM.lang value
            // uses the two-argument English constructor.
            if (DM.lang.Equals("korean"))
			     rateUsActions = new MobileNativeRateUs("재밌게 플레이 하셨나요?", "리뷰를 남겨주시면 감사하겠습니다!", "네", "나중에", "아니오");
			else if (DM.lang.Equals("japanese"))
                 rateUsActions = new MobileNativeRateUs("おもしろくプレイしましたか？", "レビューを残していただければ幸いです！", "はい", "後で", "いいえ");
			else
                 rateUsActions = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
            
            rateUsActions.SetAppleId ("YOUR_APPLE_APP_ID");
            rateUsActions.SetAndroidAppUrl ("https://play.google.com/store/apps/details?id=net.telmelor.oneday");
            rateUsActions.OnComplete += OnRatePopUpClose;
            rateUsActions.Start();
		
	}
	
	
	void OnRatePopUpClose(MNDialogResult result) {
		//parsing result
		switch(result) {
		// Rating and declining both store 1, which ends the prompts; remind stores 0, so the check
		// in Start fires again on the next launch.
		case MNDialogResult.RATED:
			did = 1;
			PlayerPrefs.SetInt("didReview", did);
			Debug.Log ("Rate Option picked");
			
			break;
		case MNDialogResult.REMIND:
			did = 0;
			Debug.Log ("Remind Option picked");
			PlayerPrefs.SetInt("didReview", did);
			break;
		case MNDialogResult.DECLINED:
			did = 1;
			PlayerPrefs.SetInt("didReview", did);
			Debug.Log ("Declined Option picked");
			break;
		}
	}
}
