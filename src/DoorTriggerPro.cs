using UnityEngine;
using eeGames.Widget;

public class DoorTriggerPro : MonoBehaviour
{
    /// <summary>
    /// An undefined layer name maps to -1, so nothing ever matches.
    /// </summary>
    [Tooltip("진입/퇴장을 허용할 레이어 이름")]
    public string targetLayerName;

    public bool isOpen;
    public GameObject outDoor;


    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    void Start()
    {
        
    }

    /// <summary>
    /// Called once per frame.
    /// </summary>
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // 루트 오브젝트가 지정된 레이어인지 확인
        if (other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName))
        {
            // The flag stops colliders sharing one root from showing the panel twice.
            if (!isOpen)
            {
                UITween.ShowTween("StationDoor", true);
                isOpen = true;
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        // 루트 오브젝트가 지정된 레이어인지 확인
        if (collider.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName))
        {
            if (isOpen)
            {
                UITween.HideTween("StationDoor", true);
                isOpen = false;

                // The outer door is only hidden here, never shown again.
                if (outDoor != null)
                {
                    outDoor.SetActive(false);
                }
            }
        }
    }
}
