/*
 * Sets OilAdder's decreaseOil while a pointer is held on this element, and in free or mission mode
 * zeroes the Vertical cross-platform axis every frame once OilPesent is at or below zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OilUseCheck : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    public string oilAxis = "Vertical";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(ModeInfo.GetSington().IsInFreeMode || ModeInfo.GetSington().IsInMissionMode) {
            CheckUse();
        }
	}

    public void CheckUse() {
        if(OilAdder.GetSington().OilPesent() <= 0) {
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxisZero("Vertical");
        }
    }

	public void OnPointerDown(PointerEventData eventData) {
        OilAdder.GetSington().decreaseOil = true;
	}

    public void OnPointerUp(PointerEventData eventData) {
        OilAdder.GetSington().decreaseOil = false;
	}
}
