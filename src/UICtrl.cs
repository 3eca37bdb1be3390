using UnityEngine;

/// <summary>
/// The level's UI; the mission progress goes into missText.
/// </summary>
public class UICtrl : MonoBehaviour {
	public missText missText;

	public void FreashGoodData2 (string text) {
		missText.missinfo.text = text;
	}
}
