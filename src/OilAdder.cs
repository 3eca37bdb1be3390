using UnityEngine;

/// <summary>
/// The car's fuel, drained at useRate a second while decreaseOil is set.
/// </summary>
public class OilAdder : MonoBehaviour {
	static OilAdder singleton;

	public float maxOil = 100;
	public float oil = 100;
	public float useRate = 1;
	public bool decreaseOil;

	/// <summary>
	/// Built on first use on its own object kept across scene loads, as ModeInfo's is.
	/// </summary>
	public static OilAdder GetSington () {
		if (singleton == null) {
			GameObject go = new GameObject();
			go.name = "OilAdderSington";
			DontDestroyOnLoad (go);
			singleton = go.AddComponent<OilAdder> ();
		}
		return singleton;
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
