/*
 * Xunit tests that build a fresh example scene for each case, advance the clock with Host.Step and
 * assert what the scripts did to prefs, UI values, the game service, the dialog and the boss. New
 * empties the host's object lists, deletes the saved prefs file and drops any open dialog, because
 * these are static and outlive a test. Each step is 0.02 s, so 12 steps are 0.24 s. Boss hits
 * arrive as OnTriggerEnter2D with an attack's collider.
 */
using System;
using System.Linq;
using UnityEngine;
using EZObjectPools;
using Com.LuisPedroFonseca.ProCamera2D;
using Xunit;

// The scene is shared, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Tests {
	// A new scene as the example lays it out, with no saved prefs and no open dialog.
	static Scene New () {
		Host.NewScene ();
		// Deleting the prefs file as well means a play count from an earlier test or run cannot
		// carry over.
		PlayerPrefs.DeleteAll ();
		MobileNativeRateUs.Shown = null;
		return Scene.Build ();
	}

	static UM_GameServiceManager Service {
		get { return SA_Singleton<UM_GameServiceManager>.instance; }
	}

	static void Hit (Scene s, Collider2D by) {
		s.Boss.gameObject.SendMessage ("OnTriggerEnter2D", by);
	}

	static string Log (ActiveOnmenu zone) {
		return zone.TargetObject.GetComponent<Menu> ().log;
	}

	[Fact]
	public void AchievementsUnlockOnceAndConnectAfterThreeSeconds () {
		New ();
		// 140 steps are 2.8 s, still before the connection; 20 more reach 3.2 s, and the
		// achievements, unlocked long before, are not unlocked again.
		Host.Step (140);
		Assert.False (Service.Connected);
		Assert.Equal (new[] { "armor", "sword", "killboss1", "killboss2", "killboss3" }, Service.Unlocked);
		Host.Step (20);
		Assert.True (Service.Connected);
		Assert.Equal (5, Service.Unlocked.Count);
	}

	[Fact]
	public void AchievementSetsNeedEveryItemAndBossesFollowTheMap () {
		var s = New ();
		// One missing armor keeps the armor set locked and MapOpen 3 unlocks no boss; once both
		// change, sword stays first and appears once, so unlocks append without repeats.
		s.DM.Armor9 = false;
		s.DM.MapOpen = 3;
		Host.Step (2);
		Assert.Equal (new[] { "sword" }, Service.Unlocked);
		s.DM.Armor9 = true;
		s.DM.MapOpen = 21;
		Host.Step (2);
		Assert.Equal (new[] { "sword", "armor", "killboss1", "killboss2", "killboss3", "killboss4", "killboss5", "killboss6", "allkill" }, Service.Unlocked);
	}

	[Fact]
	public void ActionButtonReShowsTheZoneMenu () {
		var s = New ();
		Host.Step (1);
		s.Shop.gameObject.SendMessage ("OnTriggerEnter2D", s.PlayerCol);
		s.Joy.ActionButton ();
		// + comes from the scene's activation, then -+ from the re-show; after leaving, OnAction
		// is null and the button changes nothing.
		Assert.Equal ("+-+", Log (s.Shop));
		s.Shop.gameObject.SendMessage ("OnTriggerExit2D", s.PlayerCol);
		Assert.Null (s.Joy.OnAction);
		s.Joy.ActionButton ();
		Assert.Equal ("+-+", Log (s.Shop));
	}

	[Fact]
	public void LeavingAnOlderZoneKeepsTheNewerOne () {
		var s = New ();
		Host.Step (1);
		s.Shop.gameObject.SendMessage ("OnTriggerEnter2D", s.PlayerCol);
		s.Forge.gameObject.SendMessage ("OnTriggerEnter2D", s.PlayerCol);
		s.Shop.gameObject.SendMessage ("OnTriggerExit2D", s.PlayerCol);
		s.Shop.gameObject.SendMessage ("OnTriggerEnter2D", s.Weapon);
		Assert.Same (s.Forge, s.Joy.OnAction);
		s.Joy.ActionButton ();
		Assert.Equal ("+", Log (s.Shop));
		Assert.Equal ("+-+", Log (s.Forge));
	}

	[Fact]
	public void EachStartAddsOneToThePlayCount () {
		New ();
		Host.Step (1);
		Host.NewScene ();
		Scene.Build ();
		// The prefs file survives NewScene, and Start runs once per behaviour however many steps
		// follow, so two scene starts give 2.
		Host.Step (2);
		Assert.Equal (2, PlayerPrefs.GetInt ("playT"));
	}

	[Fact]
	public void AnticheckSwitchesOffItsObject () {
		var s = New ();
		Assert.True (s.Guard.activeSelf);
		// Build wakes the scripts, but the guard object is switched off only by the first step,
		// which runs Start and FixedUpdate.
		Host.Step (1);
		Assert.False (s.Guard.activeSelf);
	}

	[Fact]
	public void ReviewIsAskedAfterAskDayAndRatedStopsIt () {
		New ();
		PlayerPrefs.SetInt ("playT", 3);
		Host.Step (1);
		Assert.Equal ("Like this game?", MobileNativeRateUs.Shown.title);
		MobileNativeRateUs.Shown.Press (MNDialogResult.RATED);
		Assert.Equal (1, PlayerPrefs.GetInt ("didReview"));
		Host.NewScene ();
		Scene.Build ();
		Host.Step (1);
		Assert.Null (MobileNativeRateUs.Shown);
	}

	[Fact]
	public void ReviewWaitsPastAskDayAndSpeaksTheLanguage () {
		New ();
		// After the first step, playT 2 gives no dialog and 9 gives one in each language, with an
		// empty language getting the English title; REMIND leaves didReview 0 and DECLINED sets it
		// to 1.
		PlayerPrefs.SetInt ("playT", 2);
		Host.Step (1);
		Assert.Null (MobileNativeRateUs.Shown);
		var cases = new[] { ("korean", "재밌게 플레이 하셨나요?", MNDialogResult.REMIND, 0), ("japanese", "おもしろくプレイしましたか？", MNDialogResult.DECLINED, 1), ("", "Like this game?", MNDialogResult.REMIND, 0) };
		foreach (var (lang, title, answer, did) in cases) {
			var s = New ();
			s.DM.lang = lang;
			PlayerPrefs.SetInt ("playT", 9);
			Host.Step (1);
			Assert.Equal (title, MobileNativeRateUs.Shown.title);
			MobileNativeRateUs.Shown.Press (answer);
			Assert.Equal (did, PlayerPrefs.GetInt ("didReview"));
		}
	}

	[Fact]
	public void ControllerHoverMovesTheMapBar () {
		var s = New ();
		Host.Step (1);
		UICamera.currentScheme = UICamera.ControlScheme.Controller;
		s.MapItem1.SendMessage ("OnHover", true);
		Assert.Equal (0.5f, s.MapBar.value, 3);
	}

	[Fact]
	public void MapBarSnapsAtTheEdgesAndIgnoresTheMouse () {
		var s = New ();
		Host.Step (1);
		UICamera.currentScheme = UICamera.ControlScheme.Controller;
		s.MapItem2.SendMessage ("OnHover", true);
		// Map2's hover gives exactly 1 and Map1 moved to x 1094 gives exactly 0, the bar's limits;
		// under the mouse scheme a hover leaves the bar as it was.
		Assert.Equal (1f, s.MapBar.value);
		s.MapItem1.transform.localPosition = new Vector3 (1094, 0, 0);
		s.MapItem1.SendMessage ("OnHover", true);
		Assert.Equal (0f, s.MapBar.value);
		UICamera.currentScheme = UICamera.ControlScheme.Mouse;
		s.MapItem2.SendMessage ("OnHover", true);
		Assert.Equal (0f, s.MapBar.value);
	}

	[Fact]
	public void BgmButtonSetsTheMixer () {
		var s = New ();
		Host.Step (1);
		s.Bgm.SendMessage ("OnClick");
		s.Mixer.GetFloat ("BgmVol", out var on);
		s.DM.bgmBool = false;
		s.Bgm.SendMessage ("OnClick");
		s.Mixer.GetFloat ("BgmVol", out var off);
		Assert.Equal ((0f, -80f), (on, off));
	}

	[Fact]
	public void BarsShowTheStatsAndSpStartsFull () {
		var s = New ();
		Host.Step (1);
		// SP was laid out as 30/100 with SPF 0.3, so the first step must have refilled it to full.
		Assert.Equal (("400/500", 0.8f, 0.8f), (s.HpLabel.text, s.HpBar.value, s.HpBar2.value));
		Assert.Equal (("100/100", 1f, 1f), (s.SpLabel.text, s.SpBar.value, s.DM.SPF));
	}

	[Fact]
	public void HpBarDropsAtOnceTrailsAndHealsSlowly () {
		var s = New ();
		Host.Step (1);
		s.DM.HPF = 0.5f;
		Host.Step (11);
		// The main bar drops straight to 0.5 while the trail has only come down from 0.8 to 0.75
		// in 11 steps; healing to 0.9 raises the main bar just 0.1 in ten steps.
		Assert.Equal (0.5f, s.HpBar.value, 3);
		Assert.Equal (0.75f, s.HpBar2.value, 3);
		s.DM.HPF = 0.9f;
		Host.Step (10);
		Assert.Equal (0.6f, s.HpBar.value, 3);
		s = New ();
		s.HpLabel.GetComponent<BarLabel> ().Regen = true;
		Host.Step (1);
		Assert.Equal ((500, 1f, 1f), (s.DM.CurrentHP, s.DM.HPF, s.HpBar.value));
	}

	[Fact]
	public void PauseButtonTogglesTheBlur () {
		var s = New ();
		Host.Step (60);
		s.Pausebutton.SendMessage ("OnClick");
		Host.Step (1);
		Assert.True (s.Blur.enabled);
		s.Pausebutton.SendMessage ("OnClick");
		Host.Step (1);
		Assert.False (s.Blur.enabled);
	}

	[Fact]
	public void BlurKeepsItsStateDuringACinematic () {
		var s = New ();
		s.Pausebutton.SendMessage ("OnClick");
		Host.Step (10);
		Assert.True (s.Cine.IsActive);
		Assert.False (s.Blur.enabled);
	}

	[Fact]
	public void BossTakesEveryKindOfHitUntilItDies () {
		var s = New ();
		Host.Step (1);
		Assert.Equal ("Stone Golem", s.BossLabel.text);
		Assert.True (s.Cine.IsActive);
		var hud = GameObject.Find ("BossHUD(Clone)");
		Assert.Equal (4f, hud.transform.position.y);
		var hits = new[] { s.Weapon, s.Bomb, s.Magic, s.Pet, s.Throw };
		int n = 0;
		for (; s.Boss.CurrentHP > 0; n++) {
			int hp = s.Boss.CurrentHP;
			Hit (s, hits[n % hits.Length]);
			Assert.True (s.Boss.CurrentHP < hp);
			// The bar is HP over the 3000 maximum, floored at 0 once the killing hit overshoots.
			Assert.Equal (Math.Max (0, s.Boss.CurrentHP) / 3000f, s.BossHP.value, 3);
			Host.Step (12);
		}
		Assert.Equal (n, hud.GetComponent<HUDText> ().shown.Count + hud.transform.FindChild ("HUD_M2").GetComponent<HUDText> ().shown.Count);
		Assert.Equal ("Dead", s.Boss.myFSM.Events.Last ());
		Assert.True (s.Cine.IsActive);
	}

	[Fact]
	public void ElementTable () {
		var s = New ();
		Host.Step (1);
		float[,] pow = { { 1, 1, 1, 1, 1 }, { 1, 0.5f, 1, 2, 0.3f }, { 1, 1, 0.5f, 0.3f, 2 }, { 1, 0.3f, 2, 0.5f, 1 }, { 1, 2, 0.3f, 1, 0.5f } };
		for (int boss = 0; boss < 5; boss++)
			for (int attack = 0; attack < 5; attack++) {
				s.Boss.ElementType = boss;
				s.Boss.CurrentHP = 10000;
				// The loss is 100 times the entry at [boss element, attack element]: boss 1
				// against attack 3 leaves 10000 − 200 = 9800.
				s.Boss.Attacked (false, 0, 100, s.Weapon.transform, 0, 0, attack);
				Assert.Equal (10000 - (int)(100 * pow[boss, attack]), s.Boss.CurrentHP);
			}
	}

	[Fact]
	public void WeaponHitsAgainstDefAndPenAndCriticalsAreEven () {
		var s = New ();
		Host.Step (1);
		s.Boss.ElementType = 0;
		s.Boss.DEF = 420;
		s.DM.rATK = 1000;
		// With DEF 420, rATK 1000 and PEN 20, a normal hit costs 494 to 544 HP; at rCrit 100 the
		// hit costs twice that range, an even amount, and shakes the camera with the strong
		// preset.
		foreach (var (crit, least, most) in new[] { (0, 494, 544), (100, 988, 1088) }) {
			s.DM.rCrit = crit;
			s.Boss.CurrentHP = 10000;
			Host.Step (12);
			Hit (s, s.Weapon);
			Assert.InRange (10000 - s.Boss.CurrentHP, least, most);
			Assert.True (crit == 0 || s.Boss.CurrentHP % 2 == 0);
			Assert.Equal (crit == 0 ? "Light" : "Strong", ProCamera2DShake.Instance.LastPreset);
		}
	}

	[Fact]
	public void HitsInsideTheCooldownAreIgnored () {
		var s = New ();
		Host.Step (1);
		Hit (s, s.Throw);
		int hp = s.Boss.CurrentHP;
		// Eight steps (0.16 s) after a hit the boss ignores another; four more (0.24 s in all) and
		// it takes one.
		Host.Step (8);
		Hit (s, s.Weapon);
		Assert.Equal (hp, s.Boss.CurrentHP);
		Host.Step (4);
		Hit (s, s.Weapon);
		Assert.True (s.Boss.CurrentHP < hp);
	}

	[Fact]
	public void KnockbackPushesAwayAndTurnsToTheAttacker () {
		var s = New ();
		Host.Step (1);
		var body = s.Boss.GetComponent<Rigidbody2D> ();
		Hit (s, s.Bomb);
		// The attack holder is at x 3, right of the boss at 0, so the push is leftward and the
		// boss turns with z scale −1 and a −180° y angle; from x 10 both flip back.
		Assert.InRange (body.velocity.x, -800, -500);
		Assert.Equal ((-1f, -180f), (s.Boss.transform.localScale.z, s.Boss.transform.localEulerAngles.y));
		s.Boss.transform.position = new Vector3 (10, 0, 0);
		Host.Step (12);
		Hit (s, s.Bomb);
		Assert.InRange (body.velocity.x, 500, 800);
		Assert.Equal ((1f, 0f), (s.Boss.transform.localScale.z, s.Boss.transform.localEulerAngles.y));
	}

	[Fact]
	public void DeathPopsTheButtonAndSpendsTheCoins () {
		var s = New ();
		Host.Step (1);
		s.Boss.CurrentHP = 1;
		Hit (s, s.Throw);
		Host.Step (12);
		Hit (s, s.Throw);
		Host.Step (50);
		Assert.Equal (new[] { "Dead" }, s.Boss.myFSM.Events);
		Assert.Equal ("Untagged", s.Boss.Col.tag);
		Assert.True (s.BossButton.activeSelf);
		Assert.Equal (0f, s.BossHP.alpha);
		Func<EZObjectPool, int> active = p => p.ObjectList.Count (o => o.activeSelf);
		int c100 = active (s.Boss.Coin100), c10 = active (s.Boss.Coin10), c1 = active (s.Boss.Coin1);
		// The coins' total must be one of these values, with fewer than ten each of tens and ones,
		// so larger coins carry the rest.
		Assert.Contains (100 * c100 + 10 * c10 + c1, new[] { 257, 280, 304, 327 });
		Assert.True (c10 < 10 && c1 < 10);
	}

	[Fact]
	public void DroprateHundredDropsEveryItemAndZeroNone () {
		foreach (var (rate, drops) in new[] { (100, "armor3 sword7"), (0, "") }) {
			var s = New ();
			s.Boss.Droprate = rate;
			Host.Step (1);
			s.Boss.CurrentHP = 1;
			Hit (s, s.Throw);
			Assert.Equal (drops, string.Join (" ", UnityEngine.Object.FindObjectsOfType<GetEquipment> ().Select (d => d.sprite.spriteName).OrderBy (d => d)));
		}
	}

	[Fact]
	public void FreezingMagicSendsAttackedOnlyToALiveBoss () {
		var s = New ();
		Host.Step (1);
		Hit (s, s.Magic);
		Assert.True (s.Boss.FrozenEffect.activeSelf);
		Host.Step (12);
		s.Boss.CurrentHP = 1;
		Hit (s, s.Magic);
		// The first freezing hit shows the frozen effect and sends Attacked; the killing hit sends
		// only Dead.
		Assert.Equal (new[] { "Attacked", "Dead" }, s.Boss.myFSM.Events);
	}
}
