using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// 创建物体组的管理器: lays the run's item groups end to end along z, each spawned from the
/// "ItemPool" pool as an "ItemGroup" object, and queues the road pieces under each group with
/// CreateRoadManage. RoadCheck takes one road length off itemGroupLengthCount for every road piece
/// the player enters and asks for more groups; groups left behind the player go back to the pool.
/// </summary>
public class CreateItemGroupManage : MonoSingletonBase<CreateItemGroupManage>
{
	/// <summary>
	/// Every run opens with this group; the ones after it are drawn at random from the table.
	/// </summary>
	private const int FirstItemGroupId = 1;

	/// <summary>
	/// A new player's run opens with the group of the new player's guide steps instead.
	/// </summary>
	private const int NewPlayerItemGroupId = 12;

	/// <summary>
	/// The first group starts where the four opening road pieces end (they reach z = 2L).
	/// </summary>
	private static Vector3 BeginItemGroupPos = new Vector3(0f, 0f, 2f * RoadConst.RoadEachLength);

	/// <summary>
	/// Groups are added while less than this much group length lies ahead, so the queue of road
	/// pieces never runs dry: at least two pieces stay queued when a piece is entered.
	/// </summary>
	private float aheadLength = 3f * RoadConst.RoadEachLength;

	/// <summary>
	/// 物体组长度余量: length of the groups created minus the road pieces entered.
	/// </summary>
	public float itemGroupLengthCount;

	/// <summary>
	/// 正在游戏中的物体组
	/// </summary>
	public List<Transform> itemGroupList = new List<Transform>();

	private SpawnPool itemPool;

	private Vector3 nextItemGroupPos;

	/// <summary>
	/// The group that comes next, chosen ahead so the road pieces of the group before it can be
	/// fitted to it; 0 while not chosen yet.
	/// </summary>
	private int nextItemGroupId;

	private bool isWin;

	/// <summary>
	/// Creates the first groups. Call after the pools exist; CreateRoadManage.Init may come before
	/// or after.
	/// </summary>
	public override void Init()
	{
		itemPool = PoolManager.Pools["ItemPool"];
		nextItemGroupPos = BeginItemGroupPos;
		itemGroupLengthCount = 0;
		isWin = false;
		itemGroupList.Clear();
		nextItemGroupId = GetFirstItemGroupId();
		CreateRandomItemGroup();
	}

	public int GetFirstItemGroupId()
	{
		return PlayerData.Instance.GetNewPlayerState() ? NewPlayerItemGroupId : FirstItemGroupId;
	}

	/// <summary>
	/// The id of the group after the last one created. Asking again gives the same id until that
	/// group is created.
	/// </summary>
	public int TryGetNextGroupId()
	{
		if (nextItemGroupId == 0)
		{
			// Row 0 is the opening road and the last row is GetDataRow() - 1, so the draw is 2..last;
			// the first group comes only at the start.
			nextItemGroupId = Random.Range(FirstItemGroupId + 1, ItemGroupData.Instance.GetDataRow());
		}
		return nextItemGroupId;
	}

	/// <summary>
	/// Returns the groups left behind the player to the pool and adds groups until aheadLength of
	/// them lies ahead. Does nothing after Win.
	/// </summary>
	public void CreateRandomItemGroup()
	{
		if (isWin)
		{
			return;
		}

		RemovePassedItemGroups();

		while (itemGroupLengthCount < aheadLength)
		{
			CreateItemGroup(TryGetNextGroupId());
		}
	}

	private void CreateItemGroup(int itemGroupId)
	{
		nextItemGroupId = 0;

		Transform itemGroupTran = itemPool.Spawn("ItemGroup", transform);
		itemGroupTran.localPosition = nextItemGroupPos;
		itemGroupTran.localRotation = Quaternion.identity;
		itemGroupTran.name = itemGroupId.ToString();

		int vsn = ItemGroupData.Instance.GetVsn(itemGroupId);
		float itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(itemGroupId);

		ItemGroup itemGroup = itemGroupTran.GetComponent<ItemGroup>();
		// vsn is read while the items are created, so it is set before Init.
		itemGroup.vsn = vsn;
		itemGroup.Init(itemGroupId);

		// Queues one road piece per road length; each asks TryGetNextGroupId for the group after
		// this one.
		MonoSingletonBase<CreateRoadManage>.Instance.CreateRoad(ItemGroupData.Instance.GetRoadType(itemGroupId), itemGroupId, itemGroupLength, vsn);

		nextItemGroupPos += new Vector3(0f, 0f, itemGroupLength);
		itemGroupLengthCount += itemGroupLength;
		itemGroupList.Add(itemGroupTran);
	}

	/// <summary>
	/// A group is passed once its far end is a road length behind the player, so obstacles kicked
	/// forward out of it are behind the player as well.
	/// </summary>
	private void RemovePassedItemGroups()
	{
		float playerZ = PlayerController.Instance.transform.position.z;
		for (int i = itemGroupList.Count - 1; i >= 0; i--)
		{
			Transform itemGroupTran = itemGroupList[i];
			ItemGroup itemGroup = itemGroupTran.GetComponent<ItemGroup>();
			if (itemGroupTran.position.z + itemGroup.itemGroupLength < playerZ - RoadConst.RoadEachLength)
			{
				itemGroupList.RemoveAt(i);
				itemGroup.Reset();
				StartCoroutine(DelayDespawnItemGroup(itemGroupTran));
			}
		}
	}

	/// <summary>
	/// ItemGroup.Reset returns its items one per frame; the group goes back once they all have.
	/// </summary>
	private IEnumerator DelayDespawnItemGroup(Transform itemGroupTran)
	{
		while (!itemGroupTran.GetComponent<ItemGroup>().isItemGroupFinishReset)
		{
			yield return 0;
		}
		itemPool.Despawn(itemGroupTran);
	}

	/// <summary>
	/// 游戏胜利: no more groups are made.
	/// </summary>
	public void Win()
	{
		isWin = true;
	}
}
