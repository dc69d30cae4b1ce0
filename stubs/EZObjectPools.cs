// Stand-in for EZ Object Pools, the asset-store pooling plug-in: only the members the scripts
// call. A pool object holds inactive copies of its template and hands them out.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools {
	public class EZObjectPool : MonoBehaviour {
		GameObject template;
		bool autoResize;
		int size;
		public List<GameObject> ObjectList = new List<GameObject> ();

		public static EZObjectPool CreateObjectPool (GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared) {
			var pool = new GameObject (name).AddComponent<EZObjectPool> ();
			pool.template = template;
			pool.autoResize = autoResize;
			pool.size = size;
			if (instantiateImmediate)
				for (int i = 0; i < size; i++)
					pool.NewCopy ();
			return pool;
		}

		GameObject NewCopy () {
			var copy = Spawn (template, transform);
			copy.SetActive (false);
			ObjectList.Add (copy);
			return copy;
		}

		// Activates a free copy there; false when none is free and the pool may not grow.
		public bool TryGetNextObject (Vector3 position, Quaternion rotation) {
			var copy = ObjectList.Find (o => !o.activeSelf) ?? (autoResize || ObjectList.Count < size ? NewCopy () : null);
			if (copy == null)
				return false;
			copy.transform.position = position;
			copy.SetActive (true);
			return true;
		}
	}
}
