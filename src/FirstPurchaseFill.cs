/*
 * Builds buttons for unlock items: CreateItems loads all GDEUnLockItemData, removes those whose
 * outlets or first-purchase order is negative, sorts ascending by that order, then creates or
 * reuses one FirstPurchaseItem per item and fills it. The first targetSpecialItemCount items use
 * the special prefab and parent; the rest go under itemParent and set pageSelect's page count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FirstPurchaseFill : MonoBehaviour {
	public FirstPurchaseItem itemPrefab;
	public Transform itemParent;
	public PageSelect pageSelect;
	public bool useOutLetsOrder;
	
	public FirstPurchaseItem specialItemPrefab;
	public Transform specialItemParent;
	public int targetSpecialItemCount;
	
	public int elementCountPerPage = 4;
	
	public List<GameDataEditor.GDEUnLockItemData> items = new List<GameDataEditor.GDEUnLockItemData>();
	public List<FirstPurchaseItem> itemButtons = new List<FirstPurchaseItem>();
	
	public void CreateItems() {
		items = GDEDataExtensions.GetDataList<GameDataEditor.GDEUnLockItemData>();
		for (int i = 0; i < items.Count; i++) {
			var itemData = items[i];
			if (GetPurchaseSortOrder(itemData, useOutLetsOrder) < 0) {
				items.RemoveAt(i);
				// Steps back so the element that shifted into slot i is also checked.
				i --;
			}
		}
		items.Sort((a, b) => 
			GetPurchaseSortOrder(a, useOutLetsOrder) - GetPurchaseSortOrder(b, useOutLetsOrder));

		if (specialItemParent == null) {
			targetSpecialItemCount = 0;
		} else {
			// Keeps the special count within the item list, e.g. 5 requested with 3 items gives 3.
			targetSpecialItemCount = Mathf.Clamp(targetSpecialItemCount, 0, items.Count);
		}
		
		// Hides a template that sits under either list parent so it does not appear as an extra
		// entry.
		if (itemPrefab.transform.parent == itemParent || itemPrefab.transform.parent == specialItemParent) {
			itemPrefab.gameObject.SetActive(false);
		}
		if (specialItemPrefab != null) {
			if (specialItemPrefab.transform.parent == itemParent || specialItemPrefab.transform.parent == specialItemParent) {
				specialItemPrefab.gameObject.SetActive(false);
			}
		}

		if (specialItemPrefab == null) {
			specialItemPrefab = itemPrefab;
		}

		if (pageSelect != null) {
			pageSelect.SetMaxPage(items.Count - targetSpecialItemCount, elementCountPerPage);
		}

		for (int i = 0; i < items.Count; i ++) {
			FirstPurchaseItem btn = null;
			var prefab = i < targetSpecialItemCount ? specialItemPrefab : itemPrefab;
			var parent = i < targetSpecialItemCount ? specialItemParent : itemParent;
			// Index within the chosen parent, e.g. with 2 special items, item 4 becomes sibling 2
			// of itemParent.
			var siblingIndex = i < targetSpecialItemCount ? i : i - targetSpecialItemCount;
			// Existing buttons are reused and only refilled, keeping their parent and order.
			if (itemButtons.Count <= i || itemButtons[i] == null) {
				btn = (FirstPurchaseItem)Instantiate(prefab);
				btn.gameObject.SetActive(true);
				btn.transform.SetParent(parent);
				btn.transform.localPosition = prefab.transform.localPosition;
				btn.transform.localScale = prefab.transform.localScale;
				if (itemButtons.Count <= i) {
					itemButtons.Add(btn);
				} else {
					itemButtons[i] = btn;
				}
				btn.transform.SetSiblingIndex(siblingIndex);
			} else {
				btn = itemButtons[i];
			}
			btn.FillInfo(items[i]);
		}
	}

	static int GetPurchaseSortOrder(GameDataEditor.GDEUnLockItemData itemData, bool useOutLetsOrder) {
		return useOutLetsOrder ? itemData.outletsPurchaseListOrder : itemData.firstPurchaseListOrder;
	}
		
}
