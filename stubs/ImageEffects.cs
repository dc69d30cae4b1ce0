// Stand-in for Unity's standard-assets image effects (a renderer effect): only its enabled flag is
// used.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class BlurOptimized : MonoBehaviour { }
}
