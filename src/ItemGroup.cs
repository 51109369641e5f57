/*
 * Builds and tears down one group of track items described by a text record in ItemGroupData. Init
 * clears the enter, leave and reset flags and caches the "ItemPool" spawn pool and the leave
 * collider. It then loads the group's content, length and road type by id. CreateItem spawns the
 * items across frames, giving each its data fields, position, rotation, material and shadow, and
 * places the leave collider at the group's end. Reset returns the group length and despawns the
 * items one per frame back into the pool.
 */
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ItemGroup : MonoBehaviour
{
    public RoadType roadType;//0是全局设置，1是本地设置

    public float itemGroupLength;//物体组长度

    /// <summary>
    /// 当前一块物体组的内容
    /// </summary>
    public string itemGroupDataContent = string.Empty;

    /// <summary>
    /// 当前一块物体组的ID
    /// </summary>
    private int _itemGroupId;
    public int itemGroupId
    {
        get { return _itemGroupId; }
        set { _itemGroupId = value; }
    }

    /// <summary>
    /// 当前物体组的主要类型
    /// </summary>
    public MainType mainType
    {
        get
        {
            // Looked up in ItemGroupData on every access, so it always follows the current
            // itemGroupId and keeps no cached copy.
            return ItemGroupData.Instance.GetMainType(itemGroupId);
        }
    }

    /// <summary>
    /// 当前物体组的次要类型
    /// </summary>
    public SecondaryType secondaryType
    {
        get
        {
            return ItemGroupData.Instance.GetSecondaryType(itemGroupId);
        }
    }

    /// <summary>
    /// 存储当前物体list
    /// </summary>
    [HideInInspector]
    public List<Transform> itemList = new List<Transform>();

    //是否修改过
    private bool isModify = false;

    /// <summary>
    /// Looked up once in Init and reused; items are spawned from this pool and despawned back into
    /// it.
    /// </summary>
    private SpawnPool itemPool;
    private Transform item;

    private Transform leaveItemGroup;

    void Awake()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int Id)
    {
        hasEnter = false;
        hasLeave = false;
        isItemGroupFinishReset = false;
        itemGroupId = Id;
        isModify = false;
        if (itemPool == null)
        {
            itemPool = PathologicalGames.PoolManager.Pools["ItemPool"];
        }
        TargetItemGroupColliders();
        itemGroupDataContent = ItemGroupData.Instance.GetItemGroupContent(Id);
        itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(Id);
        roadType = ItemGroupData.Instance.GetRoadType(Id);
        // Must run last: the coroutine parses itemGroupDataContent, and placing the collider needs
        // itemGroupLength and leaveItemGroup, all set above.
        CreateItem();
    }

    /// <summary>
    /// 获取相应碰撞体
    /// </summary>
    public void TargetItemGroupColliders()
    {
        if (leaveItemGroup == null)
        {
            // FindChild searches direct children by name; if no such child exists the field stays
            // null and InitItemGroupColliders throws.
            leaveItemGroup = transform.FindChild("LeaveItemGroupCollider");
        }
    }

    /// <summary>
    /// 设置相应碰撞体的位置
    /// </summary>
    public void InitItemGroupColliders()
    {
        // Pulls the collider back from the group length by half its depth; e.g. length 100 and box
        // depth 4 give local z 98.
        leaveItemGroup.localPosition = new Vector3(0, 0, itemGroupLength - leaveItemGroup.GetComponent<BoxCollider>().size.z / 2);
    }

    /// <summary>
    /// 创建物体
    /// </summary>
    private void CreateItem()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so the first item
        // exists before the collider is placed; the remaining items follow one per frame.
        StartCoroutine(CreateItemSlow());
        InitItemGroupColliders();
    }

    private string[] itemArray;
    /// <summary>
    /// 缓慢的创建物体
    /// </summary>
    private IEnumerator CreateItemSlow()
    {
        // Entries are separated by '|'; each is a pool prefab name followed by a bracketed
        // attribute list.
        itemArray = ConvertTool.StringToAnyTypeArray<string>(itemGroupDataContent, '|');
        if (itemArray == null || itemArray.Length == 0)
        {
            yield break;
        }

        itemList.Clear();
        for (int i = 0; i < itemArray.Length; i++)
        {
            // An entry with no '[' has no attribute list and is skipped rather than spawned.
            if (itemArray[i].IndexOf('[') == -1)
            {
                continue;
            }

            string itemName = itemArray[i].Substring(0, itemArray[i].IndexOf('['));
                        
            if (Application.isPlaying)
            {
                // Spawned as a child of this group, so the pos and rotation attributes below are
                // local to the group.
                item = itemPool.Spawn(itemName, transform);
            }
            item.name = itemName;
            string attributes = itemArray[i].Substring(itemArray[i].IndexOf("["));
            // Keys read below are pos (required; it is indexed directly, so a missing key throws),
            // optional rotation, and any data-prefixed fields; vector values are split on '*'.
            Dictionary<string, string> attributesHt = ConvertTool.ToDictionary(attributes, '@', '[', ']');
            
            //反射
            ItemBase itemBase = item.GetComponent<ItemBase>();
            Type type = itemBase.GetType();            
            foreach (var key in attributesHt.Keys)
            {
                if (key.StartsWith("data")) //数据变量都以data开头
                {
                    // GetField finds only public instance fields by exact name; a data key with no
                    // such field leaves fieldInfo null, and SetValue then throws.
                    FieldInfo fieldInfo = type.GetField(key);
                    fieldInfo.SetValue(itemBase, ConvertType(attributesHt[key], fieldInfo.FieldType));
                }
            }
            // Set before Init is called, so Init runs with the data fields and the group link
            // already in place.
            item.GetComponent<ItemBase>().itemGroup = this;
            item.GetComponent<ItemBase>().Init();
            //初始化位置
            item.localPosition = ConvertTool.StringToVector3(attributesHt["pos"], '*');
            
            //初始化角度
            if (attributesHt.ContainsKey("rotation"))
            {
                item.localRotation = Quaternion.Euler(ConvertTool.StringToVector3(attributesHt["rotation"], '*'));
            }
            else
            {
                // Set explicitly because a pooled instance could otherwise keep the rotation from
                // its earlier use.
                item.localRotation = Quaternion.identity;
            }

            itemList.Add(item);
            if (Application.isPlaying){
                Materials.ChangeMaterial(item,vsn);
            }
            
            //调整影子位置
            Transform shadow = item.FindChild("Shadow");
            // Gift items keep their shadow as authored. Otherwise the shadow drops by the item's
            // height, plus 0.01 when the item is raised; e.g. item y 1.5 and shadow y 0.05 give
            // -1.46.
            if (shadow != null && item.name != "Gift")
            {
                float shadowY = item.localPosition.y > 0 ? shadow.localPosition.y - item.localPosition.y - 0.01f : shadow.localPosition.y - item.localPosition.y;
                shadow.localPosition = new Vector3(shadow.localPosition.x, shadowY, shadow.localPosition.z);
            }
            // Yielding after each item spreads spawning over frames, one item per end of frame.
            yield return new WaitForEndOfFrame();
        }

        yield return 0;
    }

    /// <summary>
    /// 类型转换
    /// </summary>
    public static object ConvertType(string value, Type type)
    {
        // Maps a data string to the target field's type; any type not listed gets the string
        // itself, which suits string fields.
        if (type == typeof(bool))
        {
            return bool.Parse(value.ToLower());
        }
        if (type == typeof(int))
        {
            return int.Parse(value);
        }
        if (type == typeof(short))
        {
            return short.Parse(value);
        }
        if (type == typeof(float))
        {
            return float.Parse(value);
        }
        if (type == typeof(double))
        {
            return double.Parse(value);
        }
        if (type == typeof(char))
        {
            return char.Parse(value);
        }
        return value;
    }

    /// <summary>
    /// 如果已经重置，则不再执行重置动作
    /// </summary>
    public bool isItemGroupFinishReset;

    /// <summary>
    /// 物体重置
    /// </summary>
    public float Reset()
    {
        // isItemGroupFinishReset becomes true only when ResetSlow ends, so a call made before then
        // also starts a pass and returns the length; after that, the call returns 0.
        if (!isItemGroupFinishReset)
        {
            StartCoroutine(ResetSlow());
            return itemGroupLength;
        }
        return 0;
    }

    private IEnumerator ResetSlow()
    {
        for (int i = 0; i < itemList.Count; i++){
            // Each item's own Reset runs before it is despawned to the pool's root, one item per
            // frame.
            itemList[i].GetComponent<ItemBase>().Reset();
            itemPool.Despawn(itemList[i], itemPool.transform);
            yield return new WaitForEndOfFrame();
        }

        itemList.Clear();
        // Set last, so the flag reports that every item has been despawned; Init clears it when
        // the group is reused.
        isItemGroupFinishReset = true;
        yield return 0;
    }

    /// <summary>
    /// 编辑器一块物体组id
    /// </summary>
    public int eiditorItemGroupId;

    public int vsn;
    /// <summary>
    /// Cleared in Init each time the group is reused; nothing in this class sets them to true.
    /// </summary>
    public bool hasEnter = false;
    public bool hasLeave = false;
}
