using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// A shop button: the item it stands for, its key shown in nameText.
/// </summary>
public class FirstPurchaseItem : MonoBehaviour {
	public Text nameText;
	public GDEUnLockItemData itemData;

	public void FillInfo (GDEUnLockItemData data) {
		itemData = data;
		nameText.text = data.key;
	}
}
