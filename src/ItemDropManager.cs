/*
 * Plays a level's item drops at a world point. Init loads the level's reward ids and drop-type
 * strings and finds both cameras. RandomDrop reads each "Type:...:percent" entry: a coin always
 * drops, and a random fruit drops by chance. It spawns UI items into the pool, adds fruit to
 * GameData's counters, spreads the items into a small pattern, and animates coins in place while
 * fruit flies toward PlayerIconPos. The two lists are cleared and refilled on every drop, and they
 * share indices.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class ItemDropManager : MonoBehaviour
{
    public static ItemDropManager Instance;

    private Camera PlayerCamera;
    private Camera UICarema;

    private SpawnPool itemPool;

    private int[] rewardIdArr;

    private string[] levelDropTypeArr;

    /// <summary>
    /// Target position, in this transform's local UI space, that dropped fruit flies toward.
    /// </summary>
    private Vector3 PlayerIconPos = new Vector3(-195f, 350f, 0f);

    /// <summary>
    /// Items from the current drop; index i here matches index i in itemDropPosList.
    /// </summary>
    private List<ItemDropData> itemDropDataList = new List<ItemDropData>();

    private List<Vector3> itemDropPosList = new List<Vector3>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        if (itemPool == null)
        {
            itemPool = PoolManager.Pools["ItemPool"];
        }

        int curLevel = PlayerData.Instance.GetSelectedLevel();

        rewardIdArr = LevelData.Instance.GetLevelDrop(curLevel);
        levelDropTypeArr = LevelData.Instance.GetLevelDropType(curLevel);

        // Cameras are found once by GameObject name; scene objects named "PlayerCamera" and
        // "UICamera" must exist.
        if (PlayerCamera == null)
        {
            PlayerCamera = GameObject.Find("PlayerCamera").GetComponent<Camera>();
        }

        if (UICarema == null)
        {
            UICarema = GameObject.Find("UICamera").GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes 100, so rad falls in 0..99. For example, percent 30 succeeds
    /// on 0..29, which is 30% of the time; 100 or more always succeeds and 0 or less never does.
    /// </summary>
    private bool CheckIsDrop(int percent)
    {
        int rad = Random.Range(0, 100);
        if (rad < percent)
        {
            return true;
        }

        return false;
    }

    private ItemDropData GetRandomFruitTran()
    {
        ItemDropData data;

        // Picks one of the level's reward ids at random; that id sets both the item type and the
        // sprite.
        int rad = Random.Range(0, rewardIdArr.Length);
        data.itemTran = itemPool.Spawn("UIFruit", transform);
        data.itemType = RewardData.Instance.GetItemType(rewardIdArr[rad]);

        data.itemTran.GetComponent<tk2dSprite>().SetSprite(RewardData.Instance.GetIconName(rewardIdArr[rad]));

        return data;
    }

    public void RandomDrop(Vector3 pos)
    {
        itemDropDataList.Clear();
        itemDropPosList.Clear();

        ItemDropData dataSinge = new ItemDropData();

        // Converts the hit point from the game camera's view into the UI camera's space; z is
        // zeroed before converting back.
        Vector3 screenPos = PlayerCamera.WorldToScreenPoint(pos);
        screenPos.z = 0f;

        Vector3 worldPos = UICarema.ScreenToWorldPoint(screenPos);

        for (int i = 0; i < levelDropTypeArr.Length; i++)
        {
            // The first field picks the kind of drop; for "Random" the third field is the drop
            // percentage.
            string[] curArr = levelDropTypeArr[i].Split(':');
            if (curArr[0].CompareTo("Coin") == 0)
            {
                dataSinge.itemTran = itemPool.Spawn("UICoin", transform);
                dataSinge.itemType = PlayerData.ItemType.Coin;
            }
            else if (curArr[0].CompareTo("Random") == 0)
            {
                if (!CheckIsDrop(int.Parse(curArr[2])))
                {
                    continue;
                }

                dataSinge = GetRandomFruitTran();
            }

            // Each item starts 40 units above this transform, and GetItemDropPos offsets it from
            // there.
            dataSinge.itemTran.localPosition = Vector3.up * 40f;
            CalculateDrop(dataSinge.itemType);
            itemDropDataList.Add(dataSinge);
        }

        GetItemDropPos();

        for (int i = 0; i < itemDropDataList.Count; ++i)
        {
            if (itemDropDataList[i].itemType == PlayerData.ItemType.Coin)
            {
                itemDropDataList[i].itemTran.GetComponent<CollectEffect>().AnimEffectDirect();
            }
            else
            {
                itemDropDataList[i].itemTran.GetComponent<ItemDropEffect>().ShowEffect(itemDropPosList[i], PlayerIconPos);
            }
        }
    }

    /// <summary>
    /// Fans the items out by count. For example, three items land at (0,40), (-60,30) and (60,30).
    /// Positions are defined only for counts one to four.
    /// </summary>
    private void GetItemDropPos()
    {
        switch (itemDropDataList.Count)
        {
            case 1:
                itemDropPosList.Add(itemDropDataList[0].itemTran.localPosition);
                break;
            case 2:
                itemDropPosList.Add(itemDropDataList[0].itemTran.localPosition);
                itemDropPosList.Add(itemDropDataList[1].itemTran.localPosition + new Vector3(-60f, -10f, 0f));
                break;
            case 3:
                itemDropPosList.Add(itemDropDataList[0].itemTran.localPosition);
                itemDropPosList.Add(itemDropDataList[1].itemTran.localPosition + new Vector3(-60f, -10f, 0f));
                itemDropPosList.Add(itemDropDataList[2].itemTran.localPosition + new Vector3(60f, -10f, 0f));
                break;
            case 4:
                itemDropPosList.Add(itemDropDataList[0].itemTran.localPosition + new Vector3(-100f, -20f, 0f));
                itemDropPosList.Add(itemDropDataList[1].itemTran.localPosition + new Vector3(-40f, 10f, 0f));
                itemDropPosList.Add(itemDropDataList[2].itemTran.localPosition + new Vector3(40f, 10f, 0f));
                itemDropPosList.Add(itemDropDataList[3].itemTran.localPosition + new Vector3(100f, 20f, 0f));
                break;
        }
    }

    /// <summary>
    /// Only the five fruit types are counted; coins and any other type are left out.
    /// </summary>
    private void CalculateDrop(PlayerData.ItemType type)
    {
        switch (type)
        {
            case PlayerData.ItemType.Pear:
                GameData.Instance.pearConut++;
                break;
            case PlayerData.ItemType.Apple:
                GameData.Instance.appleConut++;
                break;
            case PlayerData.ItemType.Ginseng:
                GameData.Instance.ginsengConut++;
                break;
            case PlayerData.ItemType.Grape:
                GameData.Instance.grapeConut++;
                break;
            case PlayerData.ItemType.Banana:
                GameData.Instance.bananaConut++;
                break;
        }
    }

    public void Recycle(Transform itemTran)
    {
        itemPool.Despawn(itemTran);
    }

    struct ItemDropData
    {
        public Transform itemTran;
        public PlayerData.ItemType itemType;
    }
}
