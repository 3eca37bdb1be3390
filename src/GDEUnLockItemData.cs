namespace GameDataEditor {
	/// <summary>
	/// An item of the UnLockItem schema: its place in the first-purchase and outlets shop lists,
	/// left out of a list where negative.
	/// </summary>
	public class GDEUnLockItemData {
		public string key;
		public int firstPurchaseListOrder;
		public int outletsPurchaseListOrder;
	}
}
