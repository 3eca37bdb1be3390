/*
 * Builds a level of road tiles as children of this object and records its layout. In the editor,
 * CreateWorld lays random tiles from mapLoader.maps on a 130-unit grid. Each tile steps from the
 * previous tile's exit direction, and the road runs between a start tile at the origin and an end
 * tile. CreateWorld stores each tile's name, position, angle and stop flag in parallel lists.
 * CreatLevel later replays those lists by matching names against mapLoader.maps, then adds the
 * start and end tiles and spawns the thief route. In play mode it also registers the robbers with
 * CarParkGameRule and schedules when they appear.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ExtensityMethodLibrary;
using GameDataEditor;

public class RoadMapCreator : MonoBehaviour
{

   
    //选图类型的数量(生成地图专属功能)
    public RoadMapLoader mapLoader;//图库
    /// <summary>
    /// Per-difficulty tile quotas for CreateWorld; each is copied into its matching Left counter at
    /// the start of a build, and CreateOne spends those counters.
    /// </summary>
    public int easyCount;
    public int mediumCount;
    public int hardCount;
    private int easyCountLeft;
    private int mediumCountLeft;
    private int hardCountLeft;
    /// <summary>
    /// Number of tiles CreateOne has placed in the current build; zero marks the first tile, which
    /// always steps in the +y grid direction.
    /// </summary>
    public int nowIndex;
    /// <summary>
    /// mapsPosition, mapsAnlge, mapsName and stopsActive are parallel lists written together by
    /// CreateOne and read by the same index in CreatLevel, so they must keep equal lengths.
    /// </summary>
    public List<Vector3> mapsPosition;//地图位置
    public List<Vector3> mapsAnlge;//地图角度
    public Vector3 startMapPosition;//起点地图位置
    public Vector3 endMapPosition;//终点地图位置
    public Vector3 startMapAngle;//起点地图角度
    public Vector3 endMapAngle;//终点地图角度
    public float BestTime;//最短路径时间
    public Vector3 endPosition;
    public Vector3 endRotation;
    public GameObject finalPark;
    public ParkingLotControl startParkingLot;
    public ParkingLotControl finalParkingLot;
    public bool autoCreat = true;//开启自动生成地图
    public bool needLoadRoads = true;
    public List<Vector2> mapIndex = new List<Vector2>();
    /// <summary>
    /// After a build this holds the start tile at index 0, then the road tiles in order, then the
    /// end tile.
    /// </summary>
    public List<Map> loadmap = new List<Map>();
    public Vector2 nowVec = Vector2.zero;
    public int roadNumber = 10;   //道路长度    
    public List<string> mapsName = new List<string>();
    public List<bool> stopsActive = new List<bool>();

    //小偷流程部分
    public GameObject roadWall;//封路卡车
    public GameObject ThiefRoad;//小偷刷新点
    [ReadOnly]
    public ThiefRoadContorller thiefRoadControl;//小偷路径
    [HeaderAttribute("押小偷开场动画")]
    public bool PoliceSaterAnim = false ;
    /// <summary>
    /// Keeps CreatLevel from running twice in play mode; Awake resets it first, so the serialized
    /// value cannot block the first build.
    /// </summary>
    public bool hasCreatLevel=true;
    public List<ParkArea> parkMissionList = new List<ParkArea>(); 
    public bool showThiefOneByOne = true;
    void Awake()
    {
        hasCreatLevel = false;
        if (autoCreat)
        {
            CreatLevel();
        }
    }

    void Start()
    {
        
    }

    [ContextMenu("保存停车点位置")]
    public void SaveEndPosition()
    {
        // GameObject.Find returns null when no active object has this name, so this needs a
        // FinalPointLoad object in the scene.
        endPosition = GameObject.Find("FinalPointLoad").transform.position;
        endRotation = GameObject.Find("FinalPointLoad").transform.eulerAngles;
    }
    [ContextMenu("InstantiateLevel")]
    public void CreatLevel()
    {
        // Outside play mode, as when run from the context menu, the guard is skipped and each call
        // rebuilds the level.
        if (Application.isPlaying) {
            if (hasCreatLevel) return;
            hasCreatLevel = true;
        }
        Debug.Log("Create Level " + Time.time);
        ClearInstantiateLevel();
        if (needLoadRoads)
        {
            for (int i = 0; i < mapsName.Count; i++)
            {
                for (int n = 0; n < mapLoader.maps.Length; n++)
                {

                    // Matching by name works because CreateOne renames each clone to its prefab
                    // name; every prefab sharing the name yields one instance, and a name with no
                    // match places nothing.
                    if (mapsName[i] == mapLoader.maps[n].name)
                    {
                        GameObject roadTemplate = InstantiateItem(mapLoader.maps[n], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
                        loadmap.Add(roadTemplate.GetComponent<Map>());
                        roadTemplate.transform.parent = this.transform;
                        // A tile whose stop flag is false loses its bus stop; otherwise the first
                        // ParkArea found under it becomes a park mission.
                        if (!stopsActive[i])
                        {
                            roadTemplate.GetComponent<Map>().DestoryBusStop();
                        }
                        else {
                            parkMissionList.Add(roadTemplate.GetComponentInChildren<ParkArea>());
                        }
                    }
                }
            }
            GameObject templateStart = InstantiateItem(mapLoader.startMap, startMapPosition, Quaternion.Euler(startMapAngle));
            templateStart.transform.parent = this.transform;
            // Inserted at the front after the loop, so loadmap keeps the order start, road tiles,
            // end.
            loadmap.Insert(0, templateStart.GetComponent<Map>());
            startParkingLot=templateStart.GetComponentInChildren<ParkingLotControl>();
            GameObject templateEnd = InstantiateItem(mapLoader.endMap, endMapPosition, Quaternion.Euler(endMapAngle));
            templateEnd.transform.parent = this.transform;
            loadmap.Add(templateEnd.GetComponent<Map>());
            finalParkingLot = templateEnd.GetComponentInChildren<ParkingLotControl>();
        }
        // The thief route is spawned at the prefab's own position whether or not road tiles were
        // loaded, and it is not parented to this object.
        GameObject thiefRoadObject = InstantiateItem(ThiefRoad, ThiefRoad.transform.position, Quaternion.identity);
        
        thiefRoadControl = thiefRoadObject.GetComponent<ThiefRoadContorller>();  //小偷刷新路线
       
        if (Application.isPlaying)
        {
            // Outside free and mission mode, each robber's grandparent transform is added to
            // CarParkGameRule.instanse.motos; robbers get FreshNpcState here only when they are
            // shown all at once.
            if (!ModeInfo.GetSington().IsInFreeMode && !ModeInfo.GetSington().IsInMissionMode)
            {
                for (int i = 0; i < thiefRoadControl.Robbers.Count; i++)
                {
                    CarParkGameRule.instanse.motos.Add(thiefRoadControl.Robbers[i].transform.parent.parent);
                    if (!showThiefOneByOne)
                    {
                        thiefRoadControl.Robbers[i].FreshNpcState();
                    } 
                    
                    
                }
                // All motos are hidden unless the police start animation is on and robbers show
                // together; in that one case they stay visible and no delayed call is scheduled.
                if (showThiefOneByOne == true || PoliceSaterAnim==false)
                {         
                    for (int i = 0; i < CarParkGameRule.instanse.motos.Count; i++)
                    {
                        CarParkGameRule.instanse.motos[i].gameObject.SetActive(false);
                    }
                }
                if (showThiefOneByOne == true || PoliceSaterAnim == false)
                {
                    // Four seconds later either only motos[startnum] or every entry is shown, and
                    // arrows are enabled in both cases.
                    if (showThiefOneByOne == true)
                    {
                        DOVirtual.DelayedCall(4f, () =>
                            {
                                CarParkGameRule.instanse.motos[CarParkGameRule.instanse.startnum].gameObject.SetActive(true);
                                CarParkGameRule.single.CanArrow = true;
                            }
                        );
                    }
                    else
                    {
                        DOVirtual.DelayedCall(4f, () =>
                            {
                                CarParkGameRule.single.CanArrow = true;
                                for (int i = 0; i < CarParkGameRule.instanse.motos.Count; i++)
                                {
                                    CarParkGameRule.instanse.motos[i].gameObject.SetActive(true);
                                }
                            }
                        );
                    }
                }
            }
            else if (ModeInfo.GetSington().IsInMissionMode)
            {
                    // In mission mode robbers go to Mission_motos instead, are hidden only when
                    // shown one by one, and no delayed reveal is scheduled; free mode registers
                    // nothing.
                    for (int i = 0; i < thiefRoadControl.Robbers.Count; i++)
                    {
                        CarParkGameRule.instanse.Mission_motos.Add(thiefRoadControl.Robbers[i].transform.parent.parent);
                        if (!showThiefOneByOne)
                        {
                            thiefRoadControl.Robbers[i].FreshNpcState();
                        }  
                    }
                    if (showThiefOneByOne)
                    {
                        for (int m = 0; m < CarParkGameRule.instanse.Mission_motos.Count; m++)
                        {
                            CarParkGameRule.instanse.Mission_motos[m].gameObject.SetActive(false);
                        }
                    }
            }
        }
    }

    [ContextMenu("ClearInstantiateLevel")]
    public void ClearInstantiateLevel()
    {
        ExtensityMethod.ClearListItemGameObject(ref loadmap);
        if (thiefRoadControl != null) ExtensityMethod.DestroyObject(thiefRoadControl.gameObject);
        // Dropping these references lets a later CreatLevel start without stale links to destroyed
        // objects.
        thiefRoadControl = null;
        startParkingLot = null;
        finalParkingLot = null;
        finalPark = null;
        ExtensityMethod.ClearNullItem(ref parkMissionList);
    }

    ///跟随MAP脚本创造地图 随机生成
    [ContextMenu("CreatMap")]
    void CreateWorld()
    {
        // Clear destroys the previous tiles and empties every layout list before the quotas are
        // reloaded.
        Clear();
        easyCountLeft = easyCount;
        mediumCountLeft = mediumCount;
        hardCountLeft = hardCount;
        int loopCount = 1000;
        // This makes CreateOne attempts until every difficulty count is used up, at most 1000 of
        // them. Each attempt either places one tile or is rejected because its count is used up.
        while (easyCountLeft > 0 || mediumCountLeft > 0 || hardCountLeft > 0)
        {
            CreateOne();
            loopCount--;
            
            // Tiles with no difficulty flag are placed without spending a quota, so this cap also
            // bounds how many of them one build can add.
            if (loopCount <= 0)
            {
                break;
            }
        }
        //创造起点地图
        Map templateStart = InstantiateItem(mapLoader.startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)).GetComponent<Map> ();
        
        
        // Inserted at the front, so loadmap[Count - 1] below is still the last road tile, or the
        // start tile itself if none was placed.
        loadmap.Insert(0, templateStart);
        templateStart.transform.parent = this.transform;
        startMapPosition = templateStart.transform.position;
        startMapAngle = templateStart.transform.eulerAngles;
        // The end tile sits one grid step past the last tile along its exit direction; e.g. a last
        // tile at grid (1,1) with outMapVec (0,1) puts the end at grid (1,2), world (130, 0, 260).
        nowVec += loadmap[loadmap.Count - 1].outMapVec;
        Map templateEnd = InstantiateItem(mapLoader.endMap, new Vector3(nowVec.x*130, 0, nowVec.y*130), Quaternion.Euler(0, 0, 0)).GetComponent<Map>();
        // The exit direction picks the end tile's facing: +x gives 270 degrees, -x gives 90, +y
        // gives 180 and -y gives 0; if both components were nonzero, the later y check would win.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            templateEnd.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
        {
            templateEnd.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            templateEnd.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            templateEnd.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadmap.Add(templateEnd);
        templateEnd.transform.parent = this.transform;
        endMapPosition = templateEnd.transform.position;
        endMapAngle = templateEnd.transform.eulerAngles;
        // Allows 13 seconds per road tile, with the start and end tiles excluded; 5 tiles give 65.
        BestTime = mapsName.Count * 13f;
    }

    void Clear()
    {
        nowIndex = 0;
        nowVec = Vector2.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                // DestroyImmediate removes the objects at once and also works in edit mode, where
                // Destroy is not allowed.
                DestroyImmediate(loadmap[i].gameObject);
            }
        }
        stopsActive.Clear();
        mapIndex.Clear();
        loadmap.Clear();
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }
    void CreateOne()
    {
        // Any library tile can be picked; if one of its difficulty flags has no quota left, the
        // call returns without placing anything and the caller tries again.
        int index = Random.Range(0, mapLoader.maps.Length);
        if (mapLoader.maps[index].GetComponent<Map>().easy)
        {
            if (easyCountLeft > 0)
            {
                easyCountLeft--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[index].GetComponent<Map>().medium)
        {
            if (mediumCountLeft > 0)
            {
                mediumCountLeft--;
            }
            else
            {
                return;
            }
        }
        if (mapLoader.maps[index].GetComponent<Map>().hard)
        {
            if (hardCountLeft > 0)
            {
                hardCountLeft--;
            }
            else
            {
                return;
            }
        }
        Vector2 nowOutVec;
        // The first tile steps forward in +y from the origin, where the start tile is placed
        // afterwards; later tiles follow the previous tile's outMapVec.
        if (nowIndex == 0)
        {
            nowOutVec = new Vector2(0, 1);
        }
        else
        {
            nowOutVec = loadmap[loadmap.Count - 1].outMapVec;
        }
        nowVec = nowVec + nowOutVec;//下一个图的位置
        // Grid coordinates scale by 130 into world x and z, so nowVec (0,1) gives (0, 0, 130).
        Map template = InstantiateItem(mapLoader.maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0)).GetComponent<Map>();
        template.gameObject.name = mapLoader.maps[index].name;
        template.ChooseRotateRandom(nowOutVec);
        template.transform.parent = this.transform;
        loadmap.Add(template);
        mapIndex.Add(nowVec);
        // New tiles start with their stop disabled, so CreatLevel removes their bus stop unless
        // the flag is changed.
        stopsActive.Add(false);

        mapsName.Add(template.gameObject.name);
        // Position and angle are read after ChooseRotateRandom, so CreatLevel reproduces the tile
        // as it was left after that call.
        mapsPosition.Add(template.transform.position);
        mapsAnlge.Add(template.transform.eulerAngles);
        nowIndex++;
    }
    public static GameObject InstantiateItem(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        // The cast is needed because the non-generic Instantiate returns Object.
        return (GameObject)Instantiate(prefab, position, rotation);
    }
}
