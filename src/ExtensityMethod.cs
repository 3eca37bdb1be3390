using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary {
	public static class ExtensityMethod {
		/// <summary>
		/// Destroys each item's GameObject and empties the list.
		/// </summary>
		public static void ClearListItemGameObject<T> (ref List<T> list) where T : Component {
			foreach (T item in list) {
				if (item != null) {
					DestroyObject(item.gameObject);
				}
			}
			list.Clear();
		}

		/// <summary>
		/// Outside play the editor's menu commands call this, where only DestroyImmediate works.
		/// </summary>
		public static void DestroyObject (GameObject go) {
			if (Application.isPlaying) {
				Object.Destroy(go);
			} else {
				Object.DestroyImmediate(go);
			}
		}

		/// <summary>
		/// Drops the null and destroyed items.
		/// </summary>
		public static void ClearNullItem<T> (ref List<T> list) where T : Object {
			list.RemoveAll(item => item == null);
		}
	}
}
