using UnityEngine;

/// <summary>
/// The car's fuel, drained at useRate a second while decreaseOil is set.
/// </summary>
public class OilAdder : MonoBehaviour {
	static OilAdder sington;

	public float maxOil = 100;
	public float oil = 100;
	public float useRate = 1;
	public bool decreaseOil;

	/// <summary>
	/// Built on first use on its own object kept across scene loads, as ModeInfo's is.
	/// </summary>
	public static OilAdder GetSington () {
		if (sington == null) {
			GameObject go = new GameObject();
			go.name = "OilAdderSington";
			DontDestroyOnLoad (go);
			sington = go.AddComponent<OilAdder> ();
		}
		return sington;
	}

	public float OilPesent () {
		return oil / maxOil * 100;
	}

	void Update () {
		if (decreaseOil) {
			oil = Mathf.Clamp(oil - useRate * Time.deltaTime, 0, maxOil);
		}
	}
}
