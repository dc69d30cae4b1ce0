// Stand-in for the native rate dialog of the mobile plug-in (a device dialog): Start prints it and
// keeps it open until the host presses one of its buttons.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs {
	// The dialog open now, for the host to answer.
	public static MobileNativeRateUs Shown;
	public string title, message, yes, later, no;
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeRateUs (string title, string message) : this (title, message, "Rate", "Later", "No") { }

	public MobileNativeRateUs (string title, string message, string yes, string later, string no) {
		this.title = title;
		this.message = message;
		this.yes = yes;
		this.later = later;
		this.no = no;
	}

	// The store links matter only on a device.
	public void SetAppleId (string id) { }

	public void SetAndroidAppUrl (string url) { }

	public void Start () {
		Shown = this;
		Debug.Log ("rate dialog: " + title + " / " + message + " [" + yes + "] [" + later + "] [" + no + "]");
	}

	public void Press (MNDialogResult result) {
		Shown = null;
		OnComplete?.Invoke (result);
	}
}
