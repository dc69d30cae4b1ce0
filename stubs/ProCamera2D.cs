// Stand-in for ProCamera2D, the asset-store camera plug-in: only the members the scripts call.
// A cinematic is active while its targets' hold times run; a shake keeps its preset. It moves no
// camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
	public class CinematicTarget {
		public float HoldDuration;
	}

	public class ProCamera2DCinematics : MonoBehaviour {
		public List<CinematicTarget> CinematicTargets = new List<CinematicTarget> ();
		float end;

		public bool IsActive {
			get { return Time.time < end; }
		}

		public void Play () {
			end = Time.time + CinematicTargets.Sum (t => t.HoldDuration);
		}
	}

	public class ProCamera2DShake : MonoBehaviour {
		public static ProCamera2DShake Instance;
		public string LastPreset;

		void Awake () {
			Instance = this;
		}

		public void Shake (string preset) {
			LastPreset = preset;
		}
	}
}
