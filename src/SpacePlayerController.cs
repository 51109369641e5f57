using UnityEngine;
using System.Collections;

/// <summary>
/// 太空中的玩家：向上飞行（物品组向下移动），左右换道，收集物品的粒子，离开太空时的返回动画
/// </summary>
public class SpacePlayerController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the object must have been active once before SpaceGameController.Start.
	/// </summary>
	public static SpacePlayerController Instance;

	/// <summary>
	/// 太空角色模型的动画
	/// </summary>
	public AnimatorManager animatorController;

	/// <summary>
	/// 飞行粒子
	/// </summary>
	public ParticleSystem FeiXingParticle;

	/// <summary>
	/// 获得金币粒子
	/// </summary>
	public ParticleSystem JinBiParticle;

	/// <summary>
	/// 获得元宝（大金币）粒子
	/// </summary>
	public ParticleSystem JinBiDaParticle;

	/// <summary>
	/// 获得积分粒子
	/// </summary>
	public ParticleSystem JiFenParticle;

	/// <summary>
	/// 三条道的间距，道的中心在 -laneWidth, 0, laneWidth
	/// </summary>
	public float laneWidth = 120;

	/// <summary>
	/// 飞行加速度，每秒增加的速度，直到 SpaceGameData.maxRunSpeed
	/// </summary>
	public float acceleration = 20;

	/// <summary>
	/// 返回地球的时间
	/// </summary>
	public float departureTime = 1;

	/// <summary>
	/// 是否正在返回地球
	/// </summary>
	public bool isDeparturing = false;

	/// <summary>
	/// 是否在飞行中（物品组移动，可以换道）
	/// </summary>
	private bool isFlying = false;

	/// <summary>
	/// 当前道：-1 左，0 中，1 右
	/// </summary>
	private int curLane = 0;

	/// <summary>
	/// 开始位置
	/// </summary>
	private Vector3 startPos;

	/// <summary>
	/// 模型的开始位置
	/// </summary>
	private Vector3 modelStartPos;

	private Vector3 downPos;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// 初始化，场景开始时由 SpaceGameController 调用一次
	/// </summary>
	public void Init ()
	{
		// The space model is not subscribed to the pause events: the main game is paused for the
		// whole stage, and its pause event would freeze this animator.
		animatorController.Init ();
		startPos = transform.localPosition;
		modelStartPos = animatorController.transform.localPosition;
		isFlying = false;
		isDeparturing = false;
	}

	/// <summary>
	/// 开始太空飞行
	/// </summary>
	public void StartGame ()
	{
		transform.localPosition = startPos;
		animatorController.transform.localPosition = modelStartPos;
		curLane = 0;
		isDeparturing = false;
		isFlying = true;

		animatorController.SpaceFly ();
		PlayFeiXingParticle ();
	}

	/// <summary>
	/// 离开太空：停止飞行，物品组不再移动，不能再换道
	/// </summary>
	public void LeaveGame ()
	{
		isFlying = false;
	}

	/// <summary>
	/// 开始返回地球，结束后 isDeparturing 为 false
	/// </summary>
	public void StartDeparture ()
	{
		isDeparturing = true;
		StartCoroutine (Departure ());
	}

	IEnumerator Departure ()
	{
		// The model drops back toward the Earth while the clouds rise; SpaceGameController sets
		// cloudSpeed back to maxCloudSpeed at the end. Only the model moves, so the checks on this
		// object do not pass the items already flown by. The time does not run while paused.
		SpaceGameData.Instance.cloudSpeed = -SpaceGameData.Instance.maxCloudSpeed;
		Transform model = animatorController.transform;
		float time = 0;
		while (time < departureTime) {
			if (!SpaceGameData.Instance.IsPause) {
				time += Time.deltaTime;
				model.localPosition -= new Vector3 (0, SpaceGameData.Instance.maxRunSpeed * Time.deltaTime, 0);
			}
			yield return 0;
		}
		isDeparturing = false;
	}

	void Update ()
	{
		if (!isFlying || SpaceGameData.Instance.IsPause) {
			return;
		}

		SlideInput ();

		SpaceGameData data = SpaceGameData.Instance;
		data.runSpeed = Mathf.MoveTowards (data.runSpeed, data.maxRunSpeed, acceleration * Time.deltaTime);

		// The player stays in place; the item groups move down under it.
		float step = data.runSpeed * Time.deltaTime;
		SpaceCreateItemGroupManager.Instance.transform.position -= new Vector3 (0, step, 0);
		data.Distance += step;

		Vector3 pos = transform.localPosition;
		pos.x = Mathf.MoveTowards (pos.x, startPos.x + curLane * laneWidth, data.turnSpeed * Time.deltaTime);
		transform.localPosition = pos;
	}

	/// <summary>
	/// 左右滑动换道，水平移动超过 10 像素且大于竖直移动才算
	/// </summary>
	private void SlideInput ()
	{
		if (Input.GetMouseButtonDown (0)) {
			downPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp (0)) {
			Vector3 move = Input.mousePosition - downPos;
			if (Mathf.Abs (move.x) > 10 && Mathf.Abs (move.x) > Mathf.Abs (move.y)) {
				curLane = Mathf.Clamp (curLane + (move.x > 0 ? 1 : -1), -1, 1);
			}
		}
	}

	/// <summary>
	/// 播放飞行粒子
	/// </summary>
	public void PlayFeiXingParticle ()
	{
		FeiXingParticle.gameObject.SetActive (true);
		FeiXingParticle.Play ();
	}

	/// <summary>
	/// 停止飞行粒子
	/// </summary>
	public void StopFeiXingParticle ()
	{
		FeiXingParticle.Stop ();
		FeiXingParticle.gameObject.SetActive (false);
	}

	/// <summary>
	/// 播放获得金币粒子
	/// </summary>
	public void PlayJinBiParticle ()
	{
		JinBiParticle.gameObject.SetActive (true);
		JinBiParticle.Play ();
	}

	/// <summary>
	/// 播放获得元宝粒子
	/// </summary>
	public void PlayJinBiDaParticle ()
	{
		JinBiDaParticle.gameObject.SetActive (true);
		JinBiDaParticle.Play ();
	}

	/// <summary>
	/// 播放获得积分粒子
	/// </summary>
	public void PlayJiFenParticle ()
	{
		JiFenParticle.gameObject.SetActive (true);
		JiFenParticle.Play ();
	}
}
