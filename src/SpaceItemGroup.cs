/*
 * A pooled item group that fills itself from the text description SpaceItemGroupData holds for its
 * id. Init caches the pool and exit collider and reads the content and length. It then spawns one
 * item per frame as children, setting each item's data fields, position and optional rotation.
 * Reset despawns the items one per frame and then raises isItemGroupFinishReset, which the level
 * builder polls before returning the group to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// 太空运行时的物品组， 管理物品的具体数据还是由 ItemGruop 管理
/// </summary>
public class SpaceItemGroup : MonoBehaviour
{
	public int itemGroupId;  

	/// <summary>
	/// 物品池
	/// </summary>
	private SpawnPool itemPool;

	/// <summary>
	/// itemgoup 的长度
	/// </summary>
	public float itemGroupLength;

	/// <summary>
	/// 物品的transform cache
	/// </summary>
	private Transform item;

	/// <summary>
	/// 物品组碰撞器， 离开 物品组区域
	/// </summary>
	private Transform leaveItemGroup;

	/// <summary>
	/// 物品描述的数组
	/// </summary>
	private string[] itemArray;

	private bool isModify = false;


	/// <summary>
	/// 物品组的名字， 用作扩展编辑器
	/// </summary>
	public int eiditorItemGroupId = 0;  
	/// <summary>
	/// 物品组的具体信息， 用作扩展编辑器
	/// </summary>
	public string itemGroupDataContent =  string.Empty;

	/// <summary>
	/// 缓存所有的item 
	/// </summary>
	List<Transform> itemList = new List<Transform>();

	/// <summary>
	/// 标记重置，尤其是在协同函数中，一定要调用次函数，否则会死
	/// </summary>
	public bool isItemGroupFinishReset = false;

	private void Awake ()
	{
	 

	}

	 
 

	public void Init (int Id)
	{
		// Cleared here so a reused group is not despawned before its next reset completes.
		isItemGroupFinishReset = false;
		this.itemGroupId = Id; 
		isModify = false;
		if (itemPool == null) {
			itemPool = PoolManager.Pools ["SpaceItemPool"];
		}
		TargetItemGroupColliders ();

		//eiditorItemGroupId 是为了编辑器方便预览， 实际物品组内的物品和属性我们都是读取的 SpaceItemGroupData
		itemGroupDataContent = SpaceItemGroupData.Instance.GetItemGroupContent (Id);
		itemGroupLength = SpaceItemGroupData.Instance.GetItemGroupLength (Id);
		CreateItem ();

	}



	/// <summary>
	/// 为了编辑器预览方便， 进来这个方法直接找到 碰撞器 方便
	/// </summary>
	public void TargetItemGroupColliders ()
	{ 
		if (leaveItemGroup == null) {
			leaveItemGroup = transform.FindChild ("LeaveItemGroupCollider");
		} 
	}

	/// <summary>
	/// 初始化物品组碰撞器位置等
	/// </summary>
	public void InitItemGroupColliders ()
	{ 
		// Puts the exit collider's top edge at the group's length; for example, length 600 and box
		// height 20 give y 590.
		leaveItemGroup.localPosition = new Vector3 (0, itemGroupLength - leaveItemGroup.GetComponent<BoxCollider> ().size.y / 2f, 0);
	}
	
	/// <summary>
	/// 创建物品
	/// </summary>
	private void CreateItem ()
	{ 
		// The coroutine runs up to its first yield before this returns, so the collider is placed
		// after the first item exists.
		StartCoroutine (CreateItemSlow ());
		InitItemGroupColliders ();
	}

	private IEnumerator CreateItemSlow()
	{
		itemArray = ConvertTool.StringToAnyTypeArray<string> (itemGroupDataContent, '|');

		if (itemArray == null || itemArray.Length == 0) {
			yield break;
		}

		itemList.Clear ();
		for (int i = 0; i < itemArray.Length; i++) {

			//去除空数据
			if (itemArray [i].IndexOf ('[') == -1)
				continue;

			// The text before the first '[' is the pool prefab name; entries without '[' were
			// skipped just above.
			string itemName = itemArray [i].Substring (0, itemArray [i].IndexOf ('['));  
			//以下方法是为了 编辑器预览方便 ， 如果程序直接运行的话 一定会进入到下面的 if 中
			//非运行 状态下 item 不是 null
			if (!Application.isPlaying) {} else {
				item = itemPool.Spawn (itemName, transform);
			}
			item.name = itemName;

			string attributes = itemArray [i].Substring (itemArray [i].IndexOf ("["));

			// Attribute keys map to string values. 'pos' must be present, while 'rotation' is
			// optional.
			Dictionary<string, string> attributesHt =  ConvertTool.ToDictionary(attributes,'@','[',']');

			SpaceItemBase itemBase = item.GetComponent<SpaceItemBase>();
			System.Type curType = itemBase.GetType ();

			//给 data 字段赋值
			foreach (string key in attributesHt.Keys) {
				
				// Keys starting with 'data' must name a public field on the item's concrete type,
				// and the value is converted to that field's type.
				if (key.StartsWith ("data")) {
					System.Reflection.FieldInfo field = curType.GetField (key);
					field.SetValue (itemBase, ItemGroup.ConvertType (attributesHt [key], field.FieldType));
				} 
			}


			//inti
			item.GetComponent<SpaceItemBase>().Init();

			//物品展示的位置
			item.localPosition = ConvertTool.StringToVector3 (attributesHt ["pos"], '*');
			if (attributesHt.ContainsKey ("rotation")) {
				item.localRotation = Quaternion.Euler (ConvertTool.StringToVector3 (attributesHt ["rotation"], '*'));
			} 
			itemList.Add (item);
			// Spawning one item per frame spreads the cost across frames.
			yield return new WaitForEndOfFrame();
		} 
		yield return 0;
	}

	/// <summary>
	/// 重置，气球爆炸-、钢条弹簧反弹后会重置
	/// </summary>
	public void Reset()
	{
		// Inactive groups cannot run coroutines, so no reset is started for them.
		if (gameObject.activeInHierarchy) {
			StartCoroutine (ResetSlow ());
		}
	}
	
	private IEnumerator ResetSlow()
	{  
			for (int i = 0; i < itemList.Count; i++) {
				itemList[i].GetComponent<SpaceItemBase> ().Reset ();  
				// Items go back under the pool's own transform.
				itemPool.Despawn (itemList [i], itemPool.transform);
				yield return new WaitForEndOfFrame(); 
			} 
			itemList.Clear();  
		// Set only after every item has been despawned.
		isItemGroupFinishReset = true;
		yield return 0;

	}


}
