// The host's part: lays out the game's scene as Unity would load it, with the names, hierarchy
// and inspector values the scripts look up, then activates it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;
using Com.LuisPedroFonseca.ProCamera2D;

// A menu panel that an action zone re-shows; it notes its OnDisable (-) and OnEnable (+).
public class Menu : MonoBehaviour {
	/// <summary>
	/// Build's final activation adds the first +, so one re-show by the action button leaves +-+.
	/// </summary>
	public string log = "";

	void OnDisable () {
		log += "-";
	}

	void OnEnable () {
		log += "+";
	}
}

public class Scene {
	public DataManager DM;
	public AskReview Review;
	public Ch_Joystick Joy;
	public Collider2D PlayerCol;
	public ActiveOnmenu Shop, Forge;
	public GameObject Guard, MapItem1, MapItem2, Bgm, Pausebutton, BossButton;
	public UISlider HpBar, HpBar2, SpBar, BossHP;
	public UILabel HpLabel, SpLabel, BossLabel;
	public UIProgressBar MapBar;
	public AudioMixer Mixer;
	public BlurOptimized Blur;
	public ProCamera2DCinematics Cine;
	public BossBody Boss;
	public Collider2D Weapon, Bomb, Magic, Pet, Throw;
	List<GameObject> roots = new List<GameObject> ();

	// A root stays inactive until the scene is laid out.
	GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		var g = new GameObject (name) { tag = tag };
		if (parent == null) {
			// An inactive root means AddComponent on it or beneath it wakes nothing, so no Awake
			// or OnEnable runs before the scene is complete.
			g.SetActive (false);
			roots.Add (g);
		} else
			g.transform.parent = parent.transform;
		return g;
	}

	T Add<T> (string name, GameObject parent = null, string tag = "Untagged") where T : Component, new() {
		return Make (name, parent, tag).AddComponent<T> ();
	}

	ActiveOnmenu Zone (string name) {
		var zone = Add<ActiveOnmenu> (name);
		zone.TargetObject = Make (name + "Menu", zone.gameObject);
		zone.TargetObject.AddComponent<Menu> ();
		return zone;
	}

	public static Scene Build () {
		var s = new Scene ();
		var io = s.Make ("IORoot");
		var dm = s.DM = io.AddComponent<DataManager> ();
		// 400 of 500 HP matches HPF 0.8; SP is laid out at 30 of 100, yet the tests find it full,
		// 100/100, after the first step.
		dm.rHP = 500;
		dm.CurrentHP = 400;
		dm.HPF = 0.8f;
		dm.rSP = 100;
		dm.CurrentSP = 30;
		dm.SPF = 0.3f;
		dm.rATK = 300;
		dm.rDEX = 40;
		dm.rCrit = 25;
		dm.PEN = 20;
		dm.CurrentElement = 3;
		dm.lang = "english";
		// The tests expect boss achievements 1 to 3 at MapOpen 9, none at 3, and 1 to 6 plus
		// allkill at 21.
		dm.MapOpen = 9;
		dm.bgmBool = true;
		// GetFields lists public fields, so Armor1–9 and Sword1–8 are owned while the other sets
		// stay empty; the tests expect the armor and sword achievements.
		foreach (var f in typeof(DataManager).GetFields ())
			if (f.Name.StartsWith ("Armor") || f.Name.StartsWith ("Sword"))
				f.SetValue (dm, true);
		io.AddComponent<AchiveManager> ();
		io.AddComponent<AddDay> ();
		s.Review = io.AddComponent<AskReview> ();
		// The tests see the dialog when playT was 3 before the first step, and not when it was 2.
		s.Review.AskDay = 3;

		var ui = s.Make ("UI Root");
		s.HpBar = s.Add<UISlider> ("HP", ui);
		s.HpLabel = s.Add<UILabel> ("Label", s.HpBar.gameObject);
		s.HpLabel.gameObject.AddComponent<BarLabel> ().HPBar = true;
		s.HpBar2 = s.Add<UISlider> ("HpBar2", s.HpLabel.gameObject);
		s.SpBar = s.Add<UISlider> ("SP", ui);
		s.SpLabel = s.Add<UILabel> ("Label", s.SpBar.gameObject);
		s.SpLabel.gameObject.AddComponent<BarLabel> ();
		var map = s.Add<UIScrollView> ("Map", ui);
		map.horizontalScrollBar = s.MapBar = s.Add<UIProgressBar> ("MapBar", ui);
		var grid = s.Make ("Grid", s.Make ("Panel", map.gameObject));
		s.MapItem1 = s.Add<AutoMapFocus> ("Map1", grid).gameObject;
		// The tests expect a controller hover here to put the map bar at 0.5, and a hover on Map2
		// to put it at 1.
		s.MapItem1.transform.localPosition = new Vector3 (-2735.5f, 0, 0);
		s.MapItem2 = s.Add<AutoMapFocus> ("Map2", grid).gameObject;
		s.MapItem2.transform.localPosition = new Vector3 (-5000, 0, 0);
		var bgm = s.Add<BGMreset> ("BGM", ui);
		bgm.Mixer = s.Mixer = new AudioMixer ();
		s.Bgm = bgm.gameObject;
		s.Pausebutton = s.Add<Pause> ("Pausebutton", ui).gameObject;
		s.BossHP = s.Add<UISlider> ("BossHP", s.Make ("BossUI", ui));
		s.BossLabel = s.Add<UILabel> ("Label", s.Make ("Sprite", s.BossHP.gameObject));
		s.BossButton = s.Make ("BossButton", ui);
		s.BossButton.SetActive (false);

		var player = s.Make ("Player", null, "Player");
		s.Joy = player.AddComponent<Ch_Joystick> ();
		s.PlayerCol = player.AddComponent<Collider2D> ();
		s.Cine = s.Add<ProCamera2DCinematics> ("CINE");
		var cam = s.Make ("Main Camera");
		cam.AddComponent<ProCamera2DShake> ();
		s.Blur = cam.AddComponent<BlurOptimized> ();
		cam.AddComponent<BlurOnOff> ().Cine = s.Cine;
		s.Shop = s.Zone ("Shop");
		s.Forge = s.Zone ("Forge");
		s.Guard = s.Add<Anticheck> ("Guard").gameObject;

		// Prefabs sit outside the scene, under a holder that is never activated.
		var prefabs = s.Make ("Prefabs");
		// The holder is never activated, so these HUDTexts never wake and keep a null list; each
		// spawned copy wakes and gets its own.
		var hud = s.Add<HUDText> ("BossHUD", prefabs);
		s.Add<HUDText> ("HUD_M2", hud.gameObject);
		var item = s.Make ("Item", prefabs);
		item.AddComponent<GetEquipment> ().sprite = s.Add<tk2dSprite> ("Sprite", item);

		var boss = s.Make ("Boss");
		var b = s.Boss = boss.AddComponent<BossBody> ();
		b.HUD = hud.gameObject;
		b.C1 = s.Make ("Coin1", prefabs);
		b.C10 = s.Make ("Coin10", prefabs);
		b.C100 = s.Make ("Coin100", prefabs);
		b.ITEM = item;
		b.EnemyHP = 3000;
		b.ATK = 60;
		b.DEF = 100;
		b.Money = 234;
		// Row 1 of the tests' element table: attacks of element 0 to 4 deal ×1, ×0.5, ×1, ×2 and
		// ×0.3.
		b.ElementType = 1;
		b.AtkMovePow = 300;
		b.Droprate = 50;
		b.dropname1 = "sword7";
		b.dropname2 = "armor3";
		// Empty names drop nothing: at Droprate 100 the tests find only sword7 and armor3.
		b.dropname3 = b.dropname4 = b.dropname5 = "";
		b.BossName = "boss1";
		// Localization.Get falls back to the key itself, so without this entry the boss label
		// would read boss1.
		Localization.dictionary["boss1"] = "Stone Golem";
		b.CineTarget = new CinematicTarget { HoldDuration = 1 };
		b.CineTarget2 = new CinematicTarget { HoldDuration = 1 };
		boss.AddComponent<Rigidbody2D> ();
		boss.AddComponent<AudioSource> ();
		b.myFSM = boss.AddComponent<PlayMakerFSM> ();
		boss.AddComponent<PopUpButton> ().Button = s.BossButton;
		s.Make ("HUDPosition", boss).transform.localPosition = new Vector3 (0, 4, 0);
		b.MWP = s.Add<Enemys> ("MWP", boss).gameObject;
		b.Col = s.Make ("Col", boss, "Enemy");
		b.FrozenEffect = s.Make ("Frozen", boss);
		b.HitEffect = s.Make ("Hit", boss);

		// The player's attacks: each collider sits under what holds its damage, right of the boss.
		var attacks = s.Make ("Attacks");
		// From x 3 a bomb pushes the boss, which is at 0, to the left with velocity x −500 to
		// −800; with the boss moved to x 10 it pushes right.
		attacks.transform.position = new Vector3 (3, 0, 0);
		s.Weapon = s.Add<Collider2D> ("Sword", attacks, "Weapon");
		var bomb = s.Add<ThrowBomb> ("Bomb", attacks);
		bomb.Dam = 150;
		s.Bomb = s.Add<Collider2D> ("Blast", bomb.gameObject, "minibomb");
		var urn = s.Add<MagicUrn> ("Urn", attacks);
		urn.Dam = 120;
		urn.Type = 3;
		s.Magic = s.Add<Collider2D> ("Ice", urn.gameObject, "Magic");
		var pet = s.Add<PetFire> ("Pet", attacks);
		pet.Dam = 80;
		pet.Type = 1;
		s.Pet = s.Add<Collider2D> ("Fire", pet.gameObject, "Magic");
		s.Throw = s.Add<Collider2D> ("Knife", attacks, "Throwing");

		// Roots wake in creation order, IORoot first, so the data scripts have woken before the
		// UI, player and boss; Start waits for the first Host.Step.
		foreach (var r in s.roots)
			if (r != prefabs)
				r.SetActive (true);
		return s;
	}
}
