using UnityEngine;

/// <summary>
/// 道具基类: every run item (coin, prop, obstacle) derives from this. The player side calls the
/// item: GetItem when it touches the item's collider (tagged "Item"), PlayItemAnimation when it
/// comes near, UseAbsorbAnim from the magnet. ItemGroup sets itemGroup and calls Init after
/// spawning, and Reset before despawning.
/// </summary>
public abstract class ItemBase : MonoBehaviour
{
	/// <summary>
	/// 物体类型, set on the prefab.
	/// </summary>
	public ItemType itemType;

	/// <summary>
	/// 所在的物体组; null for items not spawned by an ItemGroup (road barriers, magic gifts).
	/// </summary>
	[HideInInspector]
	public ItemGroup itemGroup;

	/// <summary>
	/// 是否已经伤害过玩家
	/// </summary>
	[HideInInspector]
	public bool IsHertPlayer;

	/// <summary>
	/// 是否正在被吸附, so the magnet starts the pull only once.
	/// </summary>
	[HideInInspector]
	public bool isUseAbsorbing;

	/// <summary>
	/// 初始化
	/// </summary>
	public virtual void Init()
	{
		isUseAbsorbing = false;
	}

	/// <summary>
	/// 获取物体
	/// </summary>
	public virtual void GetItem()
	{
	}

	/// <summary>
	/// 隐藏物体
	/// </summary>
	public virtual void HideItem()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 改变物体类型
	/// </summary>
	public virtual void ChangeItem(ItemType type)
	{
	}

	/// <summary>
	/// 物体出现动画
	/// </summary>
	public virtual void PlayItemAnimation()
	{
	}

	/// <summary>
	/// 重置物体
	/// </summary>
	public virtual void Reset()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 使用吸引动画; only props can be pulled, so the base does nothing.
	/// </summary>
	public virtual void UseAbsorbAnim(Transform target)
	{
	}
}
