/*
 * Loads game configuration from XML and indexes it into nested dictionaries keyed first by id and
 * then by level (or by stars for stage rows). Instance() finds an existing ConfigData in the scene
 * or creates one on a new GameObject. Awake keeps that object across scene loads and calls
 * loadConfigData, which fills only the role, enemy and gun tables. The item, gift and stage tables
 * start empty and loadConfigData does not fill them. GetItemList and ReadTxt are standalone
 * parsers for delimited strings and for comma-separated text assets.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigData : MonoBehaviour
{
    string enemyCofigmsg;

    private static ConfigData _instance;



    public Dictionary<int, Dictionary<int, Monster_Data>> enemyConfigdata = new Dictionary<int, Dictionary<int, Monster_Data>>();//怪物数据
    public Dictionary<int, Dictionary<int, Hero_Data>> roleConfigData = new Dictionary<int, Dictionary<int, Hero_Data>>();//角色数据
    public Dictionary<int, Item_Data> itemConfigData = new Dictionary<int, Item_Data>();//道具数据
    public Dictionary<int, Dictionary<int, Gun_Data>> gunConfigData = new Dictionary<int, Dictionary<int, Gun_Data>>();//装备数据
    public Dictionary<int, Dictionary<int, StageProduce_Data>> levelProduceConfigData = new Dictionary<int, Dictionary<int, StageProduce_Data>>();//关卡物资数据
    public Dictionary<int, GiftData> giftConfigData = new Dictionary<int, GiftData>();

    /// <summary>
    /// Lazy accessor. The first call searches the scene with FindObjectOfType; if that finds
    /// nothing, it creates a GameObject named after the type and adds the component, whose Awake
    /// then loads the configuration.
    /// </summary>
    public static ConfigData Instance()
    {
        if (_instance == null)
        {
            _instance =
                (ConfigData)FindObjectOfType(typeof(ConfigData));
            // If it is still null, create a new instance
            if (_instance == null)
            {
                GameObject obj = new GameObject();
                _instance = obj.AddComponent<ConfigData>();
                obj.name = typeof(ConfigData).ToString();
            }
        }
        return _instance;
    }

    void Awake()
    {
        // Awake does not assign _instance; Instance() picks this object up through
        // FindObjectOfType. Keeping it across scene loads means the tables are parsed once.
        DontDestroyOnLoad(gameObject);
        loadConfigData();
    }

    public void loadConfigData()
    {
        // Each builder returns a new dictionary that replaces the whole table, so calling
        // loadConfigData again reloads everything rather than merging.
        roleConfigData = GetRoleDicConfig(ReadXML<Hero_Data>.ReadElements(ConstData.RoleCofigDataPath));
        enemyConfigdata = GetEnemyDicConf(ReadXML<Monster_Data>.ReadElements(ConstData.EnemyCofigDataPath));
        gunConfigData = GetEquipDicConfig(ReadXML<Gun_Data>.ReadElements(ConstData.GunCofigDataPath));
    }

    /// <summary>
    /// 角色数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, Hero_Data>> GetRoleDicConfig(List<Hero_Data> list)
    {
        Dictionary<int, Dictionary<int, Hero_Data>> dic = new Dictionary<int, Dictionary<int, Hero_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            // Rows are grouped by id, then by level. The first row for a given (id, level) pair
            // wins and later duplicates are skipped. Example: rows (id 1, lv 1), (1, 2), (1, 1)
            // give dic[1] = {1: first row, 2: second row}.
            if (!dic.ContainsKey(list[i].id))
            {
                Dictionary<int, Hero_Data> data = new Dictionary<int, Hero_Data>();
                data.Add(list[i].level, list[i]);
                dic.Add(list[i].id, data);
            }
            else if (!dic[list[i].id].ContainsKey(list[i].level))
            {
                dic[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return dic;
    }

    /// <summary>
    /// 怪物数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, Monster_Data>> GetEnemyDicConf(List<Monster_Data> list)
    {
        Dictionary<int, Dictionary<int, Monster_Data>> dic = new Dictionary<int, Dictionary<int, Monster_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            // Same grouping and duplicate rule as the role table: id, then level, first row kept.
            if (!dic.ContainsKey(list[i].id))
            {
                Dictionary<int, Monster_Data> data = new Dictionary<int, Monster_Data>();
                data.Add(list[i].level, list[i]);
                dic.Add(list[i].id, data);
            }
            else if (!dic[list[i].id].ContainsKey(list[i].level))
            {
                dic[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return dic;
    }
    /// <summary>
    /// 道具数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Item_Data> GetItemDicConfig(List<Item_Data> list)
    {
        Dictionary<int, Item_Data> dic = new Dictionary<int, Item_Data>();
        for (int i = 0; i < list.Count; i++)
        {
            // Dictionary.Add throws ArgumentException on a repeated id. The nested builders skip
            // duplicates instead.
            dic.Add(list[i].id, list[i]);
        }
        return dic;
    }
    public Dictionary<int, GiftData> GetGiftDicConfig(List<GiftData> list)
    {
        Dictionary<int, GiftData> dic = new Dictionary<int, GiftData>();
        for (int i = 0; i < list.Count; i++)
        {
            // A repeated gift id throws here, as in the item table.
            dic.Add(list[i].id, list[i]);
        }
        return dic;
    }
    /// <summary>
    /// 装备数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, Gun_Data>> GetEquipDicConfig(List<Gun_Data> list)
    {
        Dictionary<int, Dictionary<int, Gun_Data>> dic = new Dictionary<int, Dictionary<int, Gun_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            // Equipment uses the same id-then-level grouping, and the first row for a pair is
            // kept.
            if (!dic.ContainsKey(list[i].id))
            {
                Dictionary<int, Gun_Data> data = new Dictionary<int, Gun_Data>();
                data.Add(list[i].level, list[i]);
                dic.Add(list[i].id, data);
            }
            else if (!dic[list[i].id].ContainsKey(list[i].level))
            {
                dic[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return dic;
    }
    /// <summary>
    /// 关卡物资数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, StageProduce_Data>> GetStageProduceDicConf(List<StageProduce_Data> list)
    {
        Dictionary<int, Dictionary<int, StageProduce_Data>> dic = new Dictionary<int, Dictionary<int, StageProduce_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            // The inner key is stars rather than level, so one stage id with rows for 1, 2 and 3
            // stars yields dic[id][1..3].
            if (!dic.ContainsKey(list[i].id))
            {
                Dictionary<int, StageProduce_Data> data = new Dictionary<int, StageProduce_Data>();
                data.Add(list[i].stars, list[i]);
                dic.Add(list[i].id, data);
            }
            else if (!dic[list[i].id].ContainsKey(list[i].stars))
            {
                dic[list[i].id].Add(list[i].stars, list[i]);
            }
        }
        return dic;
    }

    public List<ItemList> GetItemList(string s)
    {
        List<ItemList> list = new List<ItemList>();
        // Entries are separated by ';' and each holds five comma fields: id, name, minNum, maxNum,
        // achiveRate. Example: "3,A,1,5,0.5;4,B,2,2,1" gives two items, the first with min 1, max
        // 5 and rate 0.5. An entry with fewer fields throws IndexOutOfRangeException, and a
        // non-numeric field throws FormatException.
        string[] ss = s.Split(';');
        for (int i = 0; i < ss.Length; i++)
        {
            string[] sss = ss[i].Split(',');
            ItemList item = new ItemList();
            item.id = int.Parse(sss[0]);
            item.name = sss[1];
            item.minNum = int.Parse(sss[2]);
            item.maxNum = int.Parse(sss[3]);
            item.achiveRate = float.Parse(sss[4]);
            list.Add(item);
        }
        return list;
    }

    public Dictionary<string, Dictionary<string, string>> ReadTxt(string path)
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        Dictionary<string, Dictionary<string, string>> datas = new Dictionary<string, Dictionary<string, string>>();
        // Splits only on '\r' after trimming the end. The '\n' left at the start of each piece is
        // removed by the Replace calls below, along with every space.
        string[] line = asset.text.TrimEnd().Split("\r"[0]);
        if (line.Length > 0)
        {
            string[] words = line[0].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).Split(',');
            for (int i = 1; i < line.Length; i++)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                string[] nums = line[i].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).Split(',');
                // Header column 0 is skipped because each row's first field becomes the outer key.
                // Example: header "id,hp,atk" and row "7,100,5" give datas["7"] = {hp: "100", atk:
                // "5"}. A repeated first field or a row shorter than the header throws.
                for (int e = 1; e < words.Length; e++)
                {
                    data.Add(words[e], nums[e]);
                }
                datas.Add(nums[0], data);
            }
        }
        // The strings have already been copied out, so the asset is unloaded before the result is
        // returned.
        Resources.UnloadAsset(asset);
        return datas;
    }
}
