/*
 * Pools GameObjects for each prefab listed in targets. Awake gives each entry a container child
 * under this object. After a delay, instances are pre-created a few per frame. SetSpawn hands out
 * an inactive instance, growing the list when none is free. A prefab not listed is instantiated
 * fresh and never pooled. Pooled instances carry a PoolSign that points at their container, so the
 * static SetRecycleOrDestroy can return them by reparenting and deactivating them; anything else
 * is destroyed. Being inactive is what marks an instance as free.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour {
    private Transform myTF;

    /// <summary>
    /// Passed as the negation to worldPositionStays in every SetParent, so under a UI root children
    /// keep their local layout instead of their world position.
    /// </summary>
    private bool isRectTransform;//如在ugui下，自动变为真，ugui用的是自己子类
    public bool isDontDestroyOnLoad = false;//是否切场景不销毁，做场景切换缓冲用
    
    public float preSpawnDelaytime = 0.0f;//预生成分帧延时时间
    /// <summary>
    /// Every loop iteration in Update counts against this, including one that only moves on to the
    /// next target; with 0, nothing is ever pre-created.
    /// </summary>
    public int preSpawnNumWithFrame = 1;//预生成每帧物体数量
    [SerializeField]
    private Target[] targets;//生成，回收的物体组

    private int curPreSpawnNumWithFrame = 0;//预生成当前帧已生成数量
    /// <summary>
    /// Only moves forward; once it passes the last target, pre-spawning ends for good.
    /// </summary>
    private int curPreSpawnTargetsI = 0;//预生成misstargets当前生成组数
    /// <summary>
    /// Prefab names must be unique across targets, because Dictionary.Add throws on a duplicate key
    /// here in Awake.
    /// </summary>
    private Dictionary<string, int> targetDic = new Dictionary<string, int>();//预制体名到物体组索引
    private bool isPreSpawn = false;//是否开启生成条件中

    void Awake()
    {
        myTF = transform;
        if (myTF.GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }

        for (int i = 0; i < targets.Length; i++)
        {
            // Matching is by name only, so any prefab with this name is served from this target in
            // SetSpawn.
            targetDic.Add(targets[i].Obj.name, i);
            if (isRectTransform)
            {
                // On a UI root the containers get RectTransforms so their children lay out as UI
                // elements.
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).transform;
            }
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
    }

    void Start()
    {
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }

    private IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // With an empty targets array the flag is never set, so Update does nothing.
        if (curPreSpawnTargetsI < targets.Length)
        {
            isPreSpawn = true;
        }
    }

    void Update()
    {
        if (isPreSpawn)
        {
            // Example: preSpawnNumWithFrame 2 and a first target with preSpawnNum 3. Frame one
            // creates 2 objects. Frame two creates the third, then uses its second iteration to
            // advance the index. The next target starts on frame three.
            curPreSpawnNumWithFrame = 0;
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                // The count includes objects added on demand by SetSpawn, so a target that has
                // already grown past preSpawnNum gets no more here.
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);
                }
                else
                {
                    curPreSpawnTargetsI++;

                    if (curPreSpawnTargetsI >= targets.Length)
                    {
                        isPreSpawn = false;
                        break;
                    }
                }

                curPreSpawnNumWithFrame++;
            }
        }
    }

    /// <summary>
    /// 获得（生成）物体,有预生成，优先从预生成物体进行取用
    /// </summary>
    /// <param name="obj">要生成的预制体</param>
    /// <param name="position">生成位置</param>
    /// <param name="rotation">生成角度</param>
    /// <param name="parentTF">父物体</param>
    /// <param name="isAutoShow">是否直接生成</param>
    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int temp;
        if (targetDic.TryGetValue(obj.name, out temp))
        {
            return targets[temp].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
        else
        {
            // Objects made here get no PoolSign, so SetRecycleOrDestroy destroys them instead of
            // recycling them.
            GameObject newObj = Instantiate(obj, position, rotation);

            if (parentTF != null)
            {
                // Without a parent the new object stays at the scene root.
                newObj.transform.SetParent(parentTF, !isRectTransform);
            }

            if (!isAutoShow)
            {
                newObj.SetActive(false);
            }

            return newObj;
        }
    }

    /// <summary>
    /// 全部回收
    /// </summary>
    public void SetHideAll()
    {
        // Objects only become inactive; those moved under other parents stay there until
        // SetRecycleOrDestroy or a later SetSpawn moves them.
        for (int i = 0; i < targets.Length; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeSelf)
                    {
                        targets[i].spawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    // A destroyed entry is pruned, and j is stepped back so the element that
                    // shifted into slot j is not skipped.
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    /// <summary>
    /// 回收或者销毁掉物体，带PoolSign的回收，否则销毁
    /// </summary>
    /// <param name="obj"></param>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        PoolSign ps = obj.GetComponent<PoolSign>();
        if (ps != null)
        {
	        // Assigning transform.parent keeps the world position, the same as SetParent with
	        // worldPositionStays true.
	        if (obj.transform.parent != ps.spawnParentTF)
	        {
	           obj.transform.parent = ps.spawnParentTF;
	        }
            // Deactivation is what lets SetFindHideObj hand the object out again; PoolSign's
            // OnDisable restores its scale at this point.
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }
    /// <summary>
    /// 目标
    /// </summary>
    [System.Serializable]
    class Target
    {
        public GameObject Obj;//生成物
        public int preSpawnNum;//预生成数量
        internal Transform spawnParentTF;//生成物父容器

        /// <summary>
        /// Round-robin cursor: each search starts where the last one stopped, so objects are reused
        /// in turn rather than always from slot 0.
        /// </summary>
        private int curI = 0;//找到的已生成list下个可利用物体索引
        private int startI = 0;//找到已生成list开始查找索引
        internal List<GameObject> spawnObjs = new List<GameObject>();//生成物列表
        
        /// <summary>
        /// 新增物体
        /// </summary>
        public void SetAddObj(bool isRTF)
        {
            GameObject obj = Instantiate(Obj);
            obj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            // Instantiate already names the copy "Name(Clone)", so the third object becomes
            // "Name(Clone)2".
            obj.name = obj.name + spawnObjs.Count;
            obj.transform.SetParent(spawnParentTF, !isRTF);
            obj.SetActive(false);
            spawnObjs.Add(obj);
        }

        /// <summary>
        /// 丢失修复物体
        /// </summary>
        GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject obj = Instantiate(Obj);
            obj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            obj.name = obj.name + SpawnObjsI;
            obj.transform.SetParent(spawnParentTF, !isRTF);
            obj.SetActive(false);
            // The destroyed slot is refilled in place so the indices of the other objects and the
            // cursor stay valid.
            spawnObjs[SpawnObjsI] = obj;
            return spawnObjs[SpawnObjsI];
        }

        /// <summary>
        /// 主要生成方法
        /// </summary>
        public GameObject SetSpawn(Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            // The object found may be newly created, and it is always inactive at this point.
            Transform obj = SetFindHideObj(isRTF).transform;
            obj.position = position;
            obj.rotation = rotation;

            // Without a parent it goes back to its container, undoing any parent a previous spawn
            // gave it.
            if (parentTF == null)
            {
                if (obj.parent != spawnParentTF)
                {
                    obj.SetParent(spawnParentTF, !isRTF);
                }
            }
            else
            {
                obj.SetParent(parentTF, !isRTF);
            }
            // With isAutoShow false the object stays inactive and still counts as free, so a later
            // SetSpawn can return the same object until the caller activates it.
            if (isAutoShow)
            {
                obj.gameObject.SetActive(true);
            }
            return obj.gameObject;
        }

        /// <summary>
        /// 寻找隐藏物体
        /// </summary>
        GameObject SetFindHideObj(bool isRTF)
        {
            // Scans from the cursor to the end, then wraps from 0 up to where it began. Example: 4
            // objects, curI 2, slots 2 and 3 active and slot 0 inactive: slots 2 and 3 are
            // checked, the wrap returns slot 0, and curI is left at 1.
            startI = curI;
            while (curI < spawnObjs.Count)
            {
                if (spawnObjs[curI] != null)
                {
                    // activeSelf, not activeInHierarchy: an object whose user keeps it under a
                    // parent that is now inactive is still in use.
                    if (!spawnObjs[curI].activeSelf)//物体未生成
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else//物体被手动删除
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }

            curI = 0;

            while (curI < startI)
            {
                // Guards against startI being past the end after SetHideAll has pruned entries.
                if (curI >= spawnObjs.Count)
                    break;
                
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeSelf)//物体未生成
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else//物体被手动删除
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            // Every object is in use, so the list grows by one and the cursor restarts at 0.
            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }
}
