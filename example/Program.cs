// The start: plays a short session in the game's scene, as the host would, and prints what the
// scripts did.
using System;
using System.Linq;
using UnityEngine;

var s = Scene.Build ();
// One step of 0.02 s runs each active behaviour's Start, then FixedUpdate, before the play count
// is read.
Host.Step (1);
Console.WriteLine ("play count: " + PlayerPrefs.GetInt ("playT"));
// Shown stays set until a button is pressed; after REMIND the tests expect didReview 0.
if (MobileNativeRateUs.Shown != null) {
	MobileNativeRateUs.Shown.Press (MNDialogResult.REMIND);
	Console.WriteLine ("answered REMIND, didReview " + PlayerPrefs.GetInt ("didReview"));
}
Console.WriteLine ("Anticheck object active: " + s.Guard.activeSelf);

void Bars () {
	Console.WriteLine ($"HP {s.HpLabel.text} bar {s.HpBar.value:0.000} trail {s.HpBar2.value:0.000}, SP {s.SpLabel.text} bar {s.SpBar.value:0.000}");
}
Bars ();
// Writing HP and its fraction straight into DataManager lowers them; after ten steps the main bar
// shows 0.6 while the trail is still falling from 0.8.
s.DM.CurrentHP = 300;
s.DM.HPF = 0.6f;
Host.Step (10);
Bars ();

// 161 steps have now run (1 + 10 + 150), which puts the clock at 3.22 s, past the 3 s the tests
// expect before the service connects.
Host.Step (150);
Console.WriteLine ("after 3 s, game service connected: " + SA_Singleton<UM_GameServiceManager>.instance.Connected);

s.Shop.gameObject.SendMessage ("OnTriggerEnter2D", s.PlayerCol);
s.Joy.ActionButton ();
Console.WriteLine ("action button in the shop, its menu: " + s.Shop.TargetObject.GetComponent<Menu> ().log);
s.Shop.gameObject.SendMessage ("OnTriggerExit2D", s.PlayerCol);
Console.WriteLine ("left the shop, action target: " + (s.Joy.OnAction == null ? "none" : s.Joy.OnAction.gameObject.name));

UICamera.currentScheme = UICamera.ControlScheme.Controller;
foreach (var item in new[] { s.MapItem1, s.MapItem2 }) {
	item.SendMessage ("OnHover", true);
	Console.WriteLine ($"hover on {item.name}: map bar {s.MapBar.value:0.000}");
}

s.Bgm.SendMessage ("OnClick");
s.Mixer.GetFloat ("BgmVol", out var vol);
Console.WriteLine ("BGM volume: " + vol + " dB");

for (int i = 0; i < 2; i++) {
	s.Pausebutton.SendMessage ("OnClick");
	Host.Step (1);
	Console.WriteLine ("pause clicked, blur: " + s.Blur.enabled);
}

// A hit counts as big when the spawned HUD's own list grew; otherwise the newest line of its
// HUD_M2 child is shown.
var hud = GameObject.Find ("BossHUD(Clone)");
var big = hud.GetComponent<HUDText> ();
var small = hud.transform.FindChild ("HUD_M2").GetComponent<HUDText> ();
Console.WriteLine ("boss: " + s.BossLabel.text + ", HP " + s.Boss.CurrentHP);
var hits = new[] { ("weapon", s.Weapon), ("bomb", s.Bomb), ("magic", s.Magic), ("pet fire", s.Pet), ("throw", s.Throw) };
// The 12 steps (0.24 s) between hits clear the boss's hit cooldown, which the tests show still
// blocks a hit 8 steps after another.
for (int i = 0; s.Boss.CurrentHP > 0; i++) {
	var (what, col) = hits[i % hits.Length];
	int crits = big.shown.Count;
	s.Boss.gameObject.SendMessage ("OnTriggerEnter2D", col);
	var shown = big.shown.Count > crits ? big.shown.Last () + " (big)" : small.shown.Last ();
	Console.WriteLine ($"{what} hit: {shown}, boss HP bar {s.BossHP.value:0.000}");
	Host.Step (12);
}
Console.WriteLine ("FSM events: " + string.Join (", ", s.Boss.myFSM.Events));
Host.Step (40);
foreach (var pool in new[] { s.Boss.Coin100, s.Boss.Coin10, s.Boss.Coin1 })
	Console.WriteLine ($"coins active in {pool.gameObject.name}: {pool.ObjectList.Count (o => o.activeSelf)}");
foreach (var drop in UnityEngine.Object.FindObjectsOfType<GetEquipment> ())
	Console.WriteLine ($"dropped {drop.gameObject.name} with sprite {drop.sprite.spriteName}");
