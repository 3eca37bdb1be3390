/*
 * Handles the player's car hitting a thief. The trigger stops the car and thief, can snap the car
 * onto the thief's road segment, and schedules DOTween delayed calls. After 2 seconds one call
 * switches camera and raises isReadyToPlay, which Update consumes to spawn the police animation
 * prefab dressed like the thief. A later call destroys that prefab, restores time and control, and
 * updates thief counts or mission data. Update also spawns a one-off timed police animation when
 * the road map creator flags PoliceSaterAnim.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using eeGames.Widget;
public class playCrashAnim : MonoBehaviour {
    public Transform policePosition;
    public bool fixPositionBeforeAnim = true;
    public GameObject AnimPrefab;
    public bool isReadyToPlay;
    public GameObject policePoint;
    public bool hasCheckThief;
    public normalRobberMove CrashThief;
    public float policePointDelay = 2;
    void Update()
    {
        // Raised by the 2-second delayed call in OnTriggerEnter and cleared at once, so the prefab
        // spawns once per crash.
        if (isReadyToPlay)
        {
            isReadyToPlay = false;
            CarParkGameRule.single._time = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<RCCCarControllerV2>().canControl = false;
            policePoint = Instantiate(AnimPrefab, policePosition.position, Quaternion.Euler(transform.eulerAngles)) as GameObject;
            SimplePeopleSetter setter = policePoint.GetComponentInChildren<SimplePeopleSetter>();
            // Copies material and type names from the crashed thief's setter so the spawned figure
            // matches it; skipped if either setter is missing.
            if (setter != null && CrashThief.simplePeopleSetter != null)
            {
                setter.SetMaterial(CrashThief.simplePeopleSetter.targetMaterial);
                setter.SetBaseType(CrashThief.simplePeopleSetter.baseTypeName);
                setter.SetSubType(CrashThief.simplePeopleSetter.subTypeName);
            }
        }
        // doonce stays false afterwards, so this animation plays at most once per component.
        if (CarParkGameRule.instanse.roadMapCreator != null && CarParkGameRule.instanse.roadMapCreator.PoliceSaterAnim&& doonce)
        {
            doonce = false;
            GameObject policePoint_ = Instantiate(AnimPrefab, policePosition.position, Quaternion.Euler(transform.eulerAngles)) as GameObject;
            // The final false makes this delay follow Time.timeScale, unlike the calls passing
            // true, which use unscaled time.
            DOVirtual.DelayedCall(policePointDelay, () =>
            {
                Destroy(policePoint_);
                CarParkGameRule.instanse.ChangeCameraByName(CarParkGameRule.instanse.cameraList[0], false);
                if (CarParkGameRule.instanse.roadMapCreator.transform.FindChild("ParkPoint") != null)
                {
                    CarParkGameRule.instanse.roadMapCreator.transform.FindChild("ParkPoint").gameObject.SetActive(true);
                }

                CarParkGameRule.single.userCar.canControl = true;
            }, false);
        }
    }
	void OnTriggerEnter(Collider other) {
		// hasCheckThief blocks further crashes until the last delayed call resets it.
		if (other.gameObject.tag == "Thief" && !hasCheckThief) {
            UITween.ShowTween("crashMask", true);
            DOVirtual.DelayedCall(2, () =>
            {
                UITween.HideTween("crashMask", true);
            }, true);
			hasCheckThief = true;
            // A collider named Cube carries a tHIEF component that points to the thief object;
            // otherwise the robber mover is on the collider itself.
            if (other.name == "Cube")
            {
                CrashThief = other.GetComponent<tHIEF>().thief.GetComponent<normalRobberMove>();
            }
            else
            {
                CrashThief = other.GetComponent<normalRobberMove>();
            }
            if (fixPositionBeforeAnim)
            {
                FixPosition();
            }
            Debug.Log("Crash object:   "+other.gameObject.name);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<RCCCarControllerV2>().canControl = false;
            CrashThief.OnCrash();
            CrashThief.cc.enabled = false;
            DOVirtual.DelayedCall(2.0f, () =>
            {
                if (CarParkGameRule.single.userCar.gameObject.name.Contains("car8"))
                {
                    CarParkGameRule.single.followCamera.ChangeCameraByName("Camera6");
                }
                else
                {
                    CarParkGameRule.single.followCamera.ChangeCameraByName("Camera2");
                }
                isReadyToPlay = true;
            }, true);
			// Set to fire policePointDelay seconds after the 2-second call whose flag triggers the
			// spawn, so the prefab lives roughly that long.
			DOVirtual.DelayedCall(2+policePointDelay, () => {
                CarParkGameRule.single._time = true;
                CarParkGameRule.single.userCar.canControl = true;
				Destroy(policePoint);
				Debug.Log("policePoint has been destoryed");
				hasCheckThief = false;
                // Outside mission mode one thief moves from remaining to caught and all robbers
                // resume; in mission mode the item counter shows 1/1.
                if (!ModeInfo.GetSington().IsInMissionMode)
                {
                    CarParkGameRule.single.ThiefNum--;
                    CarParkGameRule.single.ThiefCatch++;
                    ThiefRoadContorller._instance.RunAllRobbers();
                }
                else
                {
                    CarParkGameRule.single.currentmoto = null;
                    CarParkGameRule.single.uiCtrl.FreashGoodData2(1 + "/" + 1);
                }
                // With no thieves left, the park point is shown if the road map has one; otherwise
                // the mission is checked directly.
                if (CarParkGameRule.single.ThiefNum == 0 && !ModeInfo.GetSington().IsInMissionMode)
                {
                    if (CarParkGameRule.instanse.roadMapCreator.transform.FindChild("ParkPoint") != null)
                    {
                        CarParkGameRule.instanse.roadMapCreator.transform.FindChild("ParkPoint").gameObject.SetActive(true);
                    }
                    else
                    {
                        CarParkGameRule.single.CheckMission();
                    }
                }
			}, false);
		}
	}
    bool doonce = true;
    public float fixRate = 5;
    public Vector3 StartPosition;
    public Vector3 EndPosition;
    public Vector3 roadVector3;
    public Vector3 carVector3;
    public float cosNum;
    public Vector3 targetVector3;
    public Vector3 targetPosition;



	

    /// <summary>
    /// Projects the car onto the line through the thief's previous and current road points:
    /// distance from StartPosition times cosNum is the length along the road. Example: Start
    /// (0,0,0), End (10,0,0), car (4,0,3) gives cosNum 0.8, distance 5, projection 4, target
    /// (4,0,0); with fixRate 5 the car moves to (-1, y, 0). Needs RoadPointsIndex of at least 1.
    /// </summary>
    public void FixPosition()
    {
        StartPosition = CrashThief.RoadPoints[CrashThief.RoadPointsIndex - 1].transform.position;
        EndPosition = CrashThief.RoadPoints[CrashThief.RoadPointsIndex].transform.position;
        roadVector3 = EndPosition - StartPosition;
        carVector3 = transform.position - StartPosition;
        cosNum = Vector3.Dot(roadVector3.normalized, carVector3.normalized);
        float distNum =Vector3.Distance( transform.position,StartPosition);
       
        float projectionLength = distNum * cosNum;

      
        targetVector3 = roadVector3.normalized * projectionLength;
        targetPosition = targetVector3 + StartPosition;


        transform.position = new Vector3(targetPosition.x - fixRate, transform.position.y, targetPosition.z);
    }
}
