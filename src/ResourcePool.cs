/*
 * Preloads and reuses prefab instances listed in the Resources text asset PrefabName, with one
 * pooled group per line. init reads the list and creates a child holder per prefab, keyed by the
 * text after the last slash. Once pre-spawn is switched on, Update fills each group up to its
 * PreSpawnNum, a few objects per frame. Spawn hands out an inactive instance from the matching
 * group, reparented and activated, and SetHideAll deactivates every instance. An object counts as
 * free when it is itself inactive, so calling SetActive(false) returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

//对象池死对象进入销毁池死.  这种情况经常发生在预加载过多资源导致
//加载预制体从文件夹路径改为表格路径   Tool/Art/PrefabTable.xls 导出文本 PrefabName 放入资源包Resources路径下
public class ResourcePool : MonoBehaviour
{
    /// <summary>
    /// Resolved lazily by Instance: an existing pool in the scene if there is one, otherwise a new
    /// GameObject with this component added.
    /// </summary>
    private static ResourcePool _instance;

    public bool IsDontDestroyOnLoad = true;  //是否过场景清除池子  默认永不清除
    /// <summary>
    /// Maps the short prefab name (the text after the last slash of a list line) to its index in
    /// _Targets; init fills it.
    /// </summary>
    private Dictionary<string, int> TargetDic = new Dictionary<string, int>();
    private Transform ThisTF;
    [System.NonSerialized]
    public float PreSpawnDelaytime = 0; //预加载对象缓存起来时，延迟开始的时间

    /// <summary>
    /// One group per line of PrefabName, in the same order; null until init runs.
    /// </summary>
    private TargetClass[] _Targets;

    //************************各种类型***********
    private List<string> prefabNames;
    private int CurPreSpawnNumWithFrame = 0;
    /// <summary>
    /// Index of the group Update is filling; it is only ever incremented, so pre-spawn walks the
    /// list once.
    /// </summary>
    private int CurPreSpawnTargetsI;
    private bool IsPreSpawn;  //是否在预加载
    //************************************

    /// <summary>
    /// 要实例化的物件是否是在UGUI系统中的UI对象
    /// </summary>
    private bool IsRectTransform = false;
    [System.NonSerialized]
    public int PreSpawnNumWithFrame = 1;  //每帧数实例化个数

    public static ResourcePool Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses a pool already in the scene before creating one, so a pool placed in a
                // scene keeps its inspector settings.
                _instance = (ResourcePool)FindObjectOfType(typeof(ResourcePool));
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    _instance = go.AddComponent<ResourcePool>();
                    go.name = typeof(ResourcePool).ToString();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Read only in Awake, so the flag must be set in the inspector; changing it later has no
        // effect.
        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        // Cached here because init parents every group holder under this transform.
        ThisTF = this.transform;
    }

    /// <summary>
    /// Must run after Awake and before Spawn, the Update pre-spawn or SetHideAll, which all index
    /// _Targets. A second call, or two lines with the same final name such as "A/Coin" and
    /// "B/Coin", throws on TargetDic.Add.
    /// </summary>
    public void init()
    {
        GetListFile();

        _Targets = new TargetClass[prefabNames.Count];
        for (int i = 0; i < _Targets.Length; i++)
        {
            _Targets[i] = new TargetClass();

            // The holder takes the full line as its name, and SetAddObj later loads
            // Resources/Prefab/ plus that name.
            _Targets[i].ObjParentTF = new GameObject(prefabNames[i]).transform;
            _Targets[i].ObjParentTF.SetParent(ThisTF);
            TargetDic.Add(prefabNames[i].GetSubString("/"), i);
        }
        StartCoroutine(StartPreSpawn(PreSpawnDelaytime));
    }

    void GetListFile()
    {
        prefabNames = new List<string>();
        TextAsset st = Resources.Load<TextAsset>("PrefabName"); 
        StringReader sr = new StringReader(st.text);

        string line = sr.ReadLine();

        while (line != null)
        {
            // Every line becomes a group, blank ones included.
            prefabNames.Add(line);
            line = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
    }

    IEnumerator StartPreSpawn(float delayTime)
    {
        // WaitForSeconds uses scaled time, so the wait does not advance while the time scale is 0.
        yield return new WaitForSeconds(delayTime);
        // With an empty PrefabName list there is nothing to fill, so Update stays idle.
        IsPreSpawn = CurPreSpawnTargetsI < _Targets.Length;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPreSpawn)
        {
            // Each pass of the per-frame budget either creates one object or moves to the next
            // group, and both count. Example: with a budget of 1 and two groups of PreSpawnNum 2,
            // the frames run create, create, advance, create, create, finish.
            CurPreSpawnNumWithFrame = 0;

            while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
            {
                if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
                {
                    _Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
                }
                else
                {
                    CurPreSpawnTargetsI++;
                    if (CurPreSpawnTargetsI >= _Targets.Length)
                    {
                        IsPreSpawn = false;
                        break;
                    }
                }
                CurPreSpawnNumWithFrame++;
            }
        }
    }

    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        // A name missing from TargetDic falls back to a plain Instantiate that the pool never
        // tracks or reuses.
        if (TargetDic.ContainsKey(obj.name))
        {
            return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null, IsRectTransform);
        }
        else
        {
            return Instantiate(obj, pos, rot).transform;
        }
    }

    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
    {
        // This overload has no fallback: obj.name must be a pooled name, otherwise the dictionary
        // indexer throws KeyNotFoundException.
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
    }

    //把对象池中的对象都回收
    public void SetHideAll()
    {
        for (int i = 0; i < _Targets.Length; i++)
        {
            for (int j = 0; j < _Targets[i].SpawnObjs.Count; j++)
            {
                if (_Targets[i].SpawnObjs[j] != null)
                {
                    if (_Targets[i].SpawnObjs[j].activeSelf)
                    {
                        _Targets[i].SpawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    // Destroyed entries are dropped here; j-- stops the next element, now shifted
                    // into slot j, from being skipped.
                    _Targets[i].SpawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    [System.Serializable]
    public class TargetClass
    {
        /// <summary>
        /// Loaded on first use from Resources/Prefab/ plus the holder's name.
        /// </summary>
        private GameObject Obj;
        [System.NonSerialized]
        public Transform ObjParentTF;
        private GameObject TempObj;
        /// <summary>
        /// Round-robin cursor into SpawnObjs where the next search for a free object starts.
        /// </summary>
        private int CurI = 0;
        [System.NonSerialized]
        public List<GameObject> SpawnObjs = new List<GameObject>();
        public int PreSpawnNum = 2; //预加载对象缓存

        private int StartI = 0;


        public void SetAddObj(bool isRTF)
        {
            if (Obj == null)
            {
                Obj = Resources.Load("Prefab/" + ObjParentTF.name) as GameObject;
            }
            TempObj = Instantiate(Obj) ;
            // The suffix is the count before adding, so it equals the new object's index.
            TempObj.name += SpawnObjs.Count;

            SetParent(TempObj.transform, ObjParentTF, isRTF);

            SpawnObjs.Add(TempObj.gameObject);
            // Created inactive so that it counts as free.
            TempObj.SetActive(false);
        }

        /// <summary>
        /// 修复丢失对象
        /// </summary>
        private Transform FixMissObj(int SpawnObjsI, bool isRTF)
        {
            TempObj = Instantiate(Obj);
            TempObj.name += SpawnObjsI;
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            // Replaces the destroyed slot in place, keeping indexes and the list length stable.
            SpawnObjs[SpawnObjsI] = TempObj;
            return SpawnObjs[SpawnObjsI].transform;
        }

        public Transform GetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            Transform temp = GetHideTF(isRTF);
            // Position and rotation are set before reparenting. With isRTF false the world pose is
            // kept; with isRTF true the local values are kept, so the world position then changes
            // relative to the new parent.
            temp.position = pos;
            temp.rotation = rot;
            if (parentTF == null)
            {
                if (temp.transform.parent != ObjParentTF)
                {
                    SetParent(temp, ObjParentTF, isRTF);
                }
            }
            else
            {
                SetParent(temp, parentTF, isRTF);
            }
            temp.gameObject.SetActive(true);

            return temp;
        }

        private void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
        {
            if (isRTF)
            {
                // worldPositionStays false keeps the local position, rotation and scale.
                selfTF.SetParent(parentTF, false);
            }
            else
            {
                selfTF.SetParent(parentTF);
            }
        }

        private Transform GetHideTF(bool isRTF)
        {
            // Scans from CurI to the end, then wraps from 0 up to where it started; the first
            // inactive or destroyed slot wins, and CurI moves just past it. Example: with 3
            // objects and CurI at 2, an active slot 2 fails the first loop, and the second loop
            // checks 0, then 1.
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeSelf)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else    //对象监测  -》
                {
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF);
                }

                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                // Bounds check, because StartI can exceed Count after SetHideAll removes destroyed
                // entries.
                if (CurI < SpawnObjs.Count)
                {
                    if (SpawnObjs[CurI])
                    {
                        if (!SpawnObjs[CurI].activeSelf)
                        {
                            CurI++;
                            return SpawnObjs[CurI - 1].transform;
                        }
                    }
                    else    //对象监测  -》
                    {
                        CurI++;
                        return FixMissObj(CurI - 1, isRTF);
                    }
                }
                CurI++;
            }

            // Every object is busy, so the group grows by one and the new last object is handed
            // out; CurI restarts at 0.
            SetAddObj(isRTF);
            CurI = 0;
            return SpawnObjs[SpawnObjs.Count - 1].transform;
        }
    }
}
