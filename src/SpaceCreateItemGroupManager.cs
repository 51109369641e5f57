/*
 * Builds the space level as a vertical chain of pooled item groups. Init places a cloud and the
 * first group; after that, each CreateRandomItemGroup call, driven by trigger hits, stacks the
 * next group on top of the last until the id source reports the end. The placement cursor and
 * order index are shared between Init and later calls, so Init must run first. Removal resets a
 * group's items and returns the group to the pool only after that reset finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

 

/// <summary>
/// 创建物品组的管理器
/// </summary>
public class SpaceCreateItemGroupManager : MonoBehaviour {

	private static SpaceCreateItemGroupManager _instance;



	/// <summary>
	/// The first group sits 400 units up, and Init restarts placement here.
	/// </summary>
	private Vector3   startItemGroupPos         =  new Vector3 (0, 400, 0);

	/**物品池**/
	private SpawnPool itemPool;

	/// <summary>
	/// 下一个物品组的位置
	/// </summary>
	private Vector3 nextItemGroupPos;
	/// <summary>
	/// 物品组的长度
	/// </summary>
	private float itemGroupLength;

	/// <summary>
	/// 存储正在游戏中物品组的链表
	/// </summary>
	public List<Transform> itemGroupList = new List<Transform> ();

	/// <summary>
	/// 物品组的Transfrom
	/// </summary>
	private Transform itemGroupTran;

	/// <summary>
	/// 物品组对象
	/// </summary>
	private SpaceItemGroup itemGroup;

	/// <summary>
	/// 当前出现的序号
	/// </summary>
	private int curOrderIndex;

	/// <summary>
	/// 需要创建的物品组数目
	/// </summary>
	private int levelTotalItemGroupCount;

	/// <summary>
	/// 起始与结束物品组的id
	/// </summary>
	private int initItemGroupId;

	/// <summary>
	/// 云朵是否结束
	/// </summary>
	public bool isCloudEnd;

	/// <summary>
	/// 物品组是否结束
	/// </summary>
	public bool isItemGroupEnd;

	/// <summary>
	/// SpaceCreateItemGroupManager 单例
	/// </summary>
	public static SpaceCreateItemGroupManager Instance {
		// Lazily finds or creates a singleton object by name. A found object is assumed to carry
		// this component.
		get {
			if (_instance == null) {
				GameObject go = GameObject.Find ("(Singleton)" + typeof(SpaceCreateItemGroupManager).ToString ()); 
				if (go == null) {
					go = new GameObject (); 
					go.name = "(Singleton)" + typeof(SpaceCreateItemGroupManager).ToString (); 
					_instance = go.AddComponent<SpaceCreateItemGroupManager> ();
				} else {
					_instance = go.GetComponent<SpaceCreateItemGroupManager> ();
				}
			}
			return _instance;
		}
	}

	public void Init (int itemGroupId)
	{ 
		itemPool = PoolManager.Pools ["SpaceItemPool"];
		initItemGroupId = itemGroupId;

		nextItemGroupPos = startItemGroupPos;
		// Number of groups for this level; GetGroupId compares the order index against it.
		levelTotalItemGroupCount = SpaceItemGroupData.Instance.GetDifficultyTypeCount (itemGroupId);

		curOrderIndex = 0;

		isCloudEnd = false;
		isItemGroupEnd = false;

		CreateSpaceCloud ();
		CreateItemGroup (itemGroupId);	

		transform.position = Vector3.zero;
	}

	private void CreateSpaceCloud ()
	{
		Transform cloudTran = PoolManager.Pools ["SpaceCloud"].Spawn ("Cloud" + SpaceCloudCheck.GetRandomIndex ());
		cloudTran.position = Vector3.zero;
	}

	/// <summary>
	/// 创建新的物品组
	/// </summary>
	public void CreateRandomItemGroup ()
	{
		if (!isItemGroupEnd) {
			int itemGroupId = GetGroupId ();
			// Id 1000 marks the final group: it is still created, but no later call creates more.
			if (itemGroupId == 1000) {
				isItemGroupEnd = true;
			}
			CreateItemGroup (itemGroupId);
		}
	}


	/// <summary>
	/// 创建物品组
	/// </summary>
	/// <param name="itemGroupId">Item group identifier.</param>
	public void CreateItemGroup (int itemGroupId)
	{
		itemGroupTran = itemPool.Spawn ("SpaceItemGroup"); 
		itemGroupTran.parent = this.transform;

		// Each group is placed where the previous one ended, then the cursor advances by this
		// group's length. For example, a first group of length 300 at y 400 moves the next one to
		// y 700.
		itemGroupTran.localPosition = nextItemGroupPos;
		itemGroupTran.name = itemGroupId + string.Empty;

		int itemGroupTranCount = itemGroupTran.childCount;
		// Pooled groups may come back with children switched off, so all of them are reactivated
		// before Init.
		for (int i = 0; i < itemGroupTranCount; i++) {
			itemGroupTran.GetChild (i).gameObject.SetActive (true);
		}

		itemGroup = itemGroupTran.GetComponent<SpaceItemGroup> ();   
		itemGroup.Init (itemGroupId); 
		itemGroupTran.gameObject.SetActive (true);
		itemGroupLength = SpaceItemGroupData.Instance.GetItemGroupLength (itemGroupId);


		nextItemGroupPos += new Vector3 (0, itemGroupLength, 0);

		itemGroupList.Add (itemGroupTran);

	}


	/// <summary>
	///  移除全部的云朵和物品组
	/// </summary>
	public void RemoveAll ()
	{
		isCloudEnd = true;
		RemoveAllItemGroup ();
	}


	/// <summary>
	/// 移除全部物品组
	/// </summary>
	public void RemoveAllItemGroup ()
	{
		// Walks backwards because RemoveItemGroup removes entries from this same list.
		for (int i = itemGroupList.Count - 1; i >= 0; i--) {
			RemoveItemGroup (itemGroupList [i]);
		}
		itemGroupList.Clear ();
	}


	/// <summary>
	/// 移除物品组
	/// </summary>
	public void RemoveItemGroup (Transform itemGroupTemp)
	{ 
		SpaceItemGroup itemGroup = itemGroupTemp.GetComponent<SpaceItemGroup> ();
		itemGroup.Reset ();

		itemGroupList.Remove (itemGroupTemp); 
		// Despawning waits for the group's reset coroutine, so items are not despawned while it is
		// still running.
		StartCoroutine (DelayDepawnItemGroup (itemGroupTemp));
	}

	IEnumerator DelayDepawnItemGroup (Transform itemGroupTemp)
	{
		while (!itemGroupTemp.GetComponent<SpaceItemGroup> ().isItemGroupFinishReset) {
			yield return 0;
		}
		itemPool.Despawn (itemGroupTemp);
	}  

	/// <summary>
	/// 物品组id来源
	/// </summary>
	/// <returns>The group identifier.</returns>
	private int GetGroupId ()
	{
		// Example: start id 5 with count 3 gives 6, then 7, then 1000; Init itself created 5.
		curOrderIndex++;
		if (curOrderIndex < levelTotalItemGroupCount) {
			return initItemGroupId + curOrderIndex;
		} 
		return 1000;
	}
}
