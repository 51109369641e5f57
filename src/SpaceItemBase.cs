using UnityEngine;
using System.Collections;

/// <summary>
/// 道具 基类，所有游戏中的物品行为都继承此基类，并实行各自的行为
/// </summary>
public abstract class SpaceItemBase : MonoBehaviour 
{
	/// <summary>
	/// 用来标记 使用吸附动画 时 已经再运行了， 防止所有道具都在运行。
	/// </summary>
	private bool isUseAbsorbing ;

	/**是否可以被吸铁石吸引**/
	public bool isCanBeAbsorb  = true;

	/// <summary>
	/// 吸附速度
	/// </summary>
	private Vector3 velocity = Vector3.zero;


	/// <summary>
	/// 时运速度减少系数
	/// </summary>
	private float runspeedDelta = 0.5f;


	/// <summary>
	/// 初始化
	/// </summary>
	public virtual void Init()
	{
		isUseAbsorbing = false;
	}

	/// <summary>
	/// 隐藏物品
	/// </summary>
	public virtual void HideItem()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 重置物品  被调用了 需要重新animation Int
	/// </summary>
	public virtual void Reset()
	{
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 获取道具
	/// </summary>
	public virtual void GetItem()
	{
	}
	
	/// <summary>
	/// 播放道具动画
	/// </summary>
	public virtual void PlayItemAnimation()
	{
	}



	/// <summary>
	/// 道具播放一段动画， 移动到目标位置，然后会执行 Reset() 直接隐藏自己
	/// </summary>
	/// <param name="target">Target.</param>
	public void UseAbsorbAnim (Transform target)
	{
		//不能被吸附的道具 直接 return
		if(!isCanBeAbsorb)
			return;
		
		// A coroutine cannot start on an inactive object, so hidden or collected items are
		// skipped.
		if (gameObject.activeInHierarchy){
			StartCoroutine(UseAbsorb(target));
		}
	}
	
	/// <summary>
	/// 使用吸附动画
	/// </summary>
	/// <param name="target">Target.</param>
	IEnumerator UseAbsorb(Transform target)
	{
		bool isLoop = true;
		isUseAbsorbing = true;
		
		Vector3 targetPos = Vector3.zero;
		
		float starttime = Time.time;
		while (isLoop) {
			targetPos = target.position;
			targetPos.y += 0.3f;
			targetPos.z += 2;
			// The lerp factor grows from 0 to 0.5 over 0.8 s, toward a point 0.3 up and 2 forward
			// of the magnet.
			transform.position = Vector3.Lerp(transform.position, targetPos, ((Time.time - starttime) / 0.8f) * runspeedDelta);
		
			var dis = transform.position - target.position;
			
			// Ends within about 1.41 units, since 4 * 0.5 is a squared distance of 2, or after 0.8
			// s.
			if(dis.sqrMagnitude < 4 * runspeedDelta || Time.time - starttime > 0.8f)
			{
				
				isLoop = false;
				
				// Items whose GetItem deactivates them stop this coroutine at the next yield, so
				// the Reset below runs only for items that stay active.
				GetItem();
			}
			yield return 0;
		}
		Reset();
		StopCoroutine("UseAbsorb");
		
		yield return 0;
	}



	 

}
