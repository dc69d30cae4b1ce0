/*
 * Scrolls an NGUI map list so the focused entry stays in view, but only when the input is not the
 * mouse.
 */
using UnityEngine;

public class AutoMapFocus : MonoBehaviour {
	Transform PT;
	UIScrollView US;
	// Use this for initialization
	void OnEnable () {
		PT = transform.parent.parent.parent;
		US = PT.GetComponent<UIScrollView> ();
	}

	public void OnHover(){
		if (UICamera.currentScheme != UICamera.ControlScheme.Mouse)
		if (US.horizontalScrollBar != null) {
						float barset;
						// Converts the entry's x distance into a bar value: an x of -2735.5 gives
						// 0.5. Values up to 0.2 snap to the start and values above 0.8 snap to the
						// end.
						barset = Mathf.Abs (transform.localPosition.x) /5471;
						if (barset <= 0.2f)
								US.horizontalScrollBar.value = 0f;
						else if (barset <= 0.8f)
								US.horizontalScrollBar.value = barset;
						else
								US.horizontalScrollBar.value = 1f;
				}
						
		}

}
