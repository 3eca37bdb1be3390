/*
 * Checks the first-purchase shop list. CreateItems splits the items between a special list and a
 * paged main list, hides the template item and reuses its buttons on later calls; it can also put
 * all buttons in outlet order. A second test checks the star total.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest {
	/// <summary>
	/// Returns the name text of each active item under the parent, in child order; inactive buttons
	/// are left out.
	/// </summary>
	static string[] Keys (Transform parent) {
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<FirstPurchaseItem>())
			.Where(item => item.gameObject.activeSelf).Select(item => item.nameText.text).ToArray();
	}

	[Fact]
	public void CreateItemsFillsTheListInOrderAndReusesItsButtons () {
		FirstPurchaseFill fill = new GameObject("Shop").AddComponent<FirstPurchaseFill>();
		fill.itemParent = Level.Child(fill.gameObject, "Items").transform;
		fill.specialItemParent = Level.Child(fill.gameObject, "Special").transform;
		fill.targetSpecialItemCount = 1;
		fill.elementCountPerPage = 1;
		fill.pageSelect = fill.gameObject.AddComponent<PageSelect>();
		fill.itemPrefab = Level.Child(fill.itemParent.gameObject, "Item").AddComponent<FirstPurchaseItem>();
		fill.itemPrefab.nameText = fill.itemPrefab.gameObject.AddComponent<Text>();
		Scene.Play();

		fill.CreateItems();
		Assert.Equal(new[] { "Car2" }, Keys(fill.specialItemParent));
		// With one special slot, Car2 goes to the special list and the remaining items fill the
		// main list.
		Assert.Equal(new[] { "Car4", "Car1" }, Keys(fill.itemParent));
		Assert.False(fill.itemPrefab.gameObject.activeSelf);
		// Two main items at one per page make two pages.
		Assert.Equal(2, fill.pageSelect.maxPage);
		FirstPurchaseItem[] buttons = fill.itemButtons.ToArray();

		fill.CreateItems();
		// A second call gives back the same button objects rather than making new ones.
		Assert.Equal(buttons, fill.itemButtons);

		fill.useOutLetsOrder = true;
		fill.CreateItems();
		Assert.Equal(new[] { "Car1", "Car3", "Car2", "Car4" }, fill.itemButtons.Select(b => b.nameText.text));
	}

	[Fact]
	public void StarTotalLeavesOutTheHardLevels () {
		Assert.Equal(5, ModeInfo.GetSington().NowStarNumber());
	}
}
