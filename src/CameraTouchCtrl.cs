/*
 * Turns this object's rotation from the TX and TY input axes: Update accumulates a target angle,
 * clamps pitch to 5–70 degrees and eases the shown angle toward it; a ResetCamera notification
 * restores the target saved at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraTouchCtrl : MonoBehaviour {

    public Vector3 nowAngle;
    public Vector3 oldAngle;

	private float scale;
	
    public Vector3 angle = Vector3.zero; //摄像机视角，enabled==true时有效，其他时刻按旧值保持
	public bool useAutoRota = true; //カメラの自転を使用するか

    public float speed = 0.5f;

	// Use this for initialization
	void Start () {
        oldAngle = angle;
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");

		// Scales speed inversely to screen width, e.g. 0.5 at a width of 640 becomes 1.0.
		speed = (1280.0f / Screen.width) * speed;
    }
	
    void ResetCamera(NotificationCenter.Notification note)
    {
        // Drops whole turns from the eased yaw, e.g. 725 becomes 5, so the Lerp does not unwind
        // them.
        nowAngle.y -= ((int)(nowAngle.y / 360f)) * 360;
        angle = oldAngle;
    }
	
	// Update is called once per frame
	void Update () {

		if (useAutoRota) { // 昔風カメラ
			angle.y += (CnControls.CnInputManager.GetAxis ("TX") * speed * Time.deltaTime) - (3.0f * Time.deltaTime);
		} else { // 簡素化カメラ
			angle.y += (CnControls.CnInputManager.GetAxis ("TX") * speed * Time.deltaTime);
		}
		angle.x -= CnControls.CnInputManager.GetAxis ("TY") * speed * Time.deltaTime;
        if (angle.x > 70)
        {
            angle.x = 70;
        }
        if (angle.x < 5)
        {
            angle.x = 5;
        }
        nowAngle = Vector3.Lerp(nowAngle, angle, 5f * Time.deltaTime);
        transform.eulerAngles = nowAngle;
	}
}
