using UnityEngine;

/// <summary>
/// The shop list's pager.
/// </summary>
public class PageSelect : MonoBehaviour {
	public int maxPage;

	public void SetMaxPage (int count, int countPerPage) {
		maxPage = (count + countPerPage - 1) / countPerPage;
	}
}
