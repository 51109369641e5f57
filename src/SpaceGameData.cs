using UnityEngine;
using DG.Tweening;

/// <summary>
/// 太空类型数据
/// </summary>
public class SpaceGameData : MonoSingletonBase<SpaceGameData>
{
	/// <summary>
	/// 跑步速度
	/// </summary>
	public float runSpeed;

	/// <summary>
	/// 进入背景粒子
	/// </summary>
	public ParticleSystem BeiJingPs;

	/// <summary>
	/// 云朵速度
	/// </summary>
	public float cloudSpeed;

	/// <summary>
	/// 最大跑步速度
	/// </summary>
	public  float maxRunSpeed = 800;

	/// <summary>
	/// 最大云朵速度
	/// </summary>
	public  float maxCloudSpeed = 500;

	/// <summary>
	/// 开始跑步速度
	/// </summary>
	public  float startRunSpeed = 200;

	/// <summary>
	/// 扭转速度
	/// </summary>
	public  float turnSpeed = 900;

	/// <summary>
	/// 是否暂停
	/// </summary>
	private bool isPause = false;

	/// <summary>
	/// 跑的距离， 1米=10单位距离
	/// </summary>
	private float distance;

	/// <summary>
	/// Raised on every IsPause assignment, even when the value is unchanged.
	/// </summary>
	public delegate void SpaceGameStateChangeHandler (bool pauseState);
	public event SpaceGameStateChangeHandler SpaceGameStateChangeEvent;


	public override void Init ()
	{
		// Set on the field, so resetting here raises no state change event.
		isPause = false;
		runSpeed = startRunSpeed; 
		// A literal 500, equal to the maxCloudSpeed default but not tied to it.
		cloudSpeed = 500;	 
	}

	/// <summary>
	/// 播放背景粒子
	/// </summary>
	public void PlayBackgroundPS()
	{
		BeiJingPs.gameObject.SetActive (true);
		BeiJingPs.Play ();
	}

	/// <summary>
	/// 停止背景粒子
	/// </summary>
	public void StopBackgroundPS()
	{
		BeiJingPs.Stop ();  
		BeiJingPs.gameObject.SetActive (false);

	}

	/// <summary>
	/// 是否暂停
	/// </summary> 
	public bool IsPause
	{
		get
		{
			return isPause;
		}
		set
		{
			isPause = value;
			// With no subscribers the event is null, so it is checked before raising.
			if (SpaceGameStateChangeEvent != null)
			{
				SpaceGameStateChangeEvent(isPause);
			}
		}
	}
	 

	/// <summary>
	/// 飞行距离
	/// </summary>
	/// <value>The distance.</value>
	public float Distance {
		get {
			return distance;
		}
		set {
			distance = value;
		}
	}

}
