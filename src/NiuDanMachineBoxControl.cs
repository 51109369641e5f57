/*
 * Runs a NiuDan draw dialog that is paid for with Score. ChouJianBtnOnClick checks Rolling and the
 * cost, deducts the cost, picks a reward row by weighted random, locks the buttons and starts
 * every NiuDan rolling. FinishDiuDanMotionCallback clears Rolling and grants, saves and shows the
 * reward; SureAwardBtOnClick closes the reward and unlocks the buttons. The score label follows
 * PlayerData's score event with a one-second count animation. While the box is shown, it replaces
 * the global physics gravity with myLocalGravity and restores (0, -9.8, 0) when its hide slide
 * finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class NiuDanMachineBoxControl : UIBoxBase {

	[HideInInspector]
	public const int useScore = 8888;
	public EasyFontTextMesh ScoreLessHint;
	public EasyFontTextMesh ScoreCountText;
	public GameObject NiuDanRewardContent;
	public Transform NiuDanRewardTran;
	public ParticleSystem RewardParticle;

	/// <summary>
	/// Physics.gravity is global, so every rigidbody falls with this stronger pull while the box is
	/// shown.
	/// </summary>
	public Vector3 myLocalGravity = new Vector3(0.0f, -150.0f, 0.0f);
	private float playTime = 0.4f;
	/// <summary>
	/// Show starts the box here, 1000 units above, and Hide slides it to the negated position, so
	/// it enters from above and leaves downward.
	/// </summary>
	private Vector3 hidePos = new Vector3(0.0f, 1000.0f, 0.0f);
	public static NiuDanMachineBoxControl Instance;
	
	public BoxCollider CloseBtnCollider;
	public BoxCollider ChouJianBtnCollider;
	
	public Transform NiuDanListTran;
	private List<NiuDanController> niuDanList = new List<NiuDanController>();
	
	private bool Rolling;
	/// <summary>
	/// Running sums of the per-row probabilities from TurnplateData, indexed by row id minus one.
	/// </summary>
	private int[] AwardIdRandomSum;
	/// <summary>
	/// Zero-based row chosen by the last draw; the matching TurnplateData row id is this plus one.
	/// </summary>
	private int AwardIndex;

	[HideInInspector]
	public int scoreCount;

	//===============================================================
	
	public override void Init ()
	{
		Instance = this;
		InitRandomSumData();
		InitNiuDanList();
		Rolling = false;
		ScoreLessHint.gameObject.SetActive(false);
		scoreCount = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Score);
		ScoreCountText.text = scoreCount.ToString();
	}

	public override void Show ()
	{
		// Moves the box off-screen and returns each NiuDan to the position saved in InitNiuDanList
		// before the slide-in starts.
		ResetPositon();
		
		Physics.gravity = myLocalGravity;

		gameObject.SetActive(true);
		
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.NiuDanBox, 0.0f, 0.5f);
		
		// Kills any running hide tween on this transform, so its OnComplete cannot deactivate the
		// box after it has been shown again.
		DOTween.Kill(transform);
		transform.DOLocalMove( Vector3.zero, playTime ).SetEase(Ease.OutElastic);
	}
	
	public override void Hide ()
	{
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.NiuDanBox, 0.0f);
		UIController.Instance.Hide(UIBoxType.NiuDanBox);
		
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
		
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.OutBack).OnComplete(HideCall);
	}

	private void HideCall()
	{
		gameObject.SetActive(false);

		Physics.gravity = new Vector3(0.0f, -9.8f, 0.0f);
	}

	private void ResetPositon()
	{
		transform.localPosition = hidePos;

		foreach(NiuDanController niuDanCtrl in niuDanList)
		{
			niuDanCtrl.ResetPosition();
		}
	}

	public override void Back ()
	{
		AudioManger.Instance.PlaySound( AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}
	//====================================================================
	//随机
	private void InitRandomSumData()
	{
		int rowCount = TurnplateData.Instance.GetDataRow();
		int[] probability = new int[rowCount];
		AwardIdRandomSum = new int[rowCount];
		for(int i=0; i<rowCount; i++)
		{
			probability[i] = TurnplateData.Instance.GetProbability(i+1);
			AwardIdRandomSum[i] = 0;
			// Builds the running sum: probabilities 30, 50, 20 give 30, 80, 100.
			for (int j=0; j<=i; j++)
			{
				AwardIdRandomSum[i] += probability[j];
			}
		}
	}
	
	private void GenerateRandomAwardId()
	{
		int rowCount = TurnplateData.Instance.GetDataRow();
		// The value is in 0..99, and the first row whose running sum exceeds it wins. With sums
		// 30, 80, 100, a value of 45 picks index 1, which is row id 2. If no sum exceeds the
		// value, AwardIndex keeps its previous value.
		int randomValue = Random.Range(0, 100);
		for( int i=0; i<rowCount; i++)
		{
			if(randomValue < AwardIdRandomSum[i])
			{
				AwardIndex = i;
				break;
			}
		}
		int rewardId = TurnplateData.Instance.GetRewardId(AwardIndex+1);
		PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardId);
	}
	
	//===================================================================
	
	// 初始化钮蛋
	private void InitNiuDanList()
	{
		for( int i=0; i<NiuDanListTran.childCount; i++)
		{
			NiuDanController niuDanCtrl = NiuDanListTran.GetChild(i).GetComponent<NiuDanController>();
			niuDanCtrl.Init();
			niuDanCtrl.SavePosition();
			niuDanList.Add(niuDanCtrl);
		}
	}
	
	// 开始动画
	public void NiuDanMotionManage()
	{
		foreach(NiuDanController niuDanCtrl in niuDanList)
		{
			niuDanCtrl.StartRolling();
		}
	}
	
	// 回调动画播放完
	public void FinishDiuDanMotionCallback()
	{
		Rolling = false;
		DealWithAwardData(AwardIndex+1);
	}
	
	// 处理奖品数据刷新玩家数据
	private void DealWithAwardData(int awardId)
	{
		ShowAward(awardId);
	}
	
	private void ShowAward(int awardId)
	{
		UIBlackBGController.Instance.ShowBlackBG(UIBoxType.TurnplateReward, 0.0f, 0.5f);

		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.Blink,101);
		int awardCount = TurnplateData.Instance.GetRewardCount(awardId);
		int rewardId = TurnplateData.Instance.GetRewardId(awardId);
		string iconName = RewardData.Instance.GetIconName(rewardId);
		PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardId);
		// The reward is added and saved here, when it is shown, not when the draw is paid for.
		PlayerData.Instance.AddItemNum(itemType, awardCount);
		PlayerData.Instance.SaveData();
		int countLength = 0;
		int countTemp = awardCount;
		// Counts the decimal digits of awardCount: 250 gives 3, and zero or a negative count gives
		// 0.
		while(countTemp > 0)
		{
			countTemp = countTemp/10;
			countLength++;
		}
		NiuDanRewardTran.FindChild("RewardCount").GetComponent<tk2dTextMesh>().text = "X" + awardCount;
		NiuDanRewardTran.GetComponent<tk2dSprite>().SetSprite(iconName);
		NiuDanRewardContent.SetActive(true);

		RewardParticle.Play();

		NiuDanRewardTran.localScale = Vector3.zero;
		NiuDanRewardTran.DOScale(Vector3.one, playTime);
	}
	
	private void HideAward()
	{
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.TurnplateReward, 0.0f);

		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
		
		NiuDanRewardContent.SetActive(false);
	}

	//=========================================================================
	private void OnEnable()
	{
		PlayerData.Instance.ScoreChangeEvent += ChangeScore;
	}

	private void OnDisable()
	{
		PlayerData.Instance.ScoreChangeEvent -= ChangeScore;
	}

	private void ChangeScore(int score)
	{
		// 获取当前分数
		scoreCount = int.Parse(ScoreCountText.text);

		DOTween.Kill("ChangeScoreId");
		// DOTween中的一个方法，功能类似于插值实现，用于摆放数字的
		DOTween.To(() => scoreCount, x => scoreCount = x, score, 1f).OnUpdate(ChangeScoreAnim).SetId("ChangeScoreId");
	}

	// 每次动画的效果
	private void ChangeScoreAnim()
	{
		ScoreCountText.text = scoreCount.ToString();
	}
	//===============================================================
	public void SetButtonEnable()
	{
		CloseBtnCollider.enabled = true;
		ChouJianBtnCollider.enabled = true;
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
	}
	
	public void SetButtonDisable()
	{
		CloseBtnCollider.enabled = false;
		ChouJianBtnCollider.enabled = false;
		PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
	}
	
	//================================================================
	private void CloseBtOnClick()
	{
		AudioManger.Instance.PlaySound( AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}
	
	private void ChouJianBtnOnClick()
	{
		AudioManger.Instance.PlaySound( AudioManger.SoundName.ButtonClick, 101);
		if(Rolling)
		{
			AudioManger.Instance.PlaySound( AudioManger.SoundName.ClickError,101);
			return;
		}
		// Restarting the coroutine by name makes repeated taps replay the hint from the start
		// instead of running several copies at once.
		if(scoreCount < useScore)
		{
			AudioManger.Instance.PlaySound( AudioManger.SoundName.ClickError, 101);
			StopCoroutine("SocreLessHintIE");
			StartCoroutine("SocreLessHintIE");
			return;
		}
		// The cost is deducted and the reward row fixed before the roll starts. The buttons and
		// the Android back key then stay locked until SureAwardBtOnClick.
		PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Score, useScore);
		GenerateRandomAwardId();
		Rolling = true;
		MainInterfaceControl.Instance.TotalTurnNum--;
		SetButtonDisable();
		NiuDanMotionManage();
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.NiuDanMachine, new string[]{"选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel()});
	}

	private IEnumerator SocreLessHintIE()
	{
		ScoreLessHint.transform.localPosition = new Vector3(10.0f, 10.0f, 0.0f);
		ScoreLessHint.gameObject.SetActive(true);
		
		DOTween.Kill(ScoreLessHint.transform);
		ScoreLessHint.transform.DOLocalMove(new Vector3(10.0f, 100.0f, 0.0f), 0.3f);
		yield return new WaitForSeconds(1.0f);		
		
		ScoreLessHint.gameObject.SetActive(false);
	}
	
	private void SureAwardBtOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine,101);
		HideAward();
		SetButtonEnable();
	}
}
