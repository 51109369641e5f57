using UnityEngine;
using DG.Tweening;

/// <summary>
/// The level (treasure) mode's result panel inside ScoreBox. It shows the stars MissionState kept,
/// credits the run's score, coins and fruits, records the level's stars and progress, opens the
/// endless mode with the first level passed (UnLockWuJinBox), and on the first pass of a level
/// offers four treasure boxes whose kind follows the stars (GameRewardBox lists them). The save is
/// written when the scene is left, as after an endless run.
/// </summary>
public class ScoreXunBaoBox : MonoBehaviour {
	public Transform ScoreXunBaoTran;
	public Transform PlayerSkillTran;
	public GamePlayerSkillBox playerSkillBox;
	public EasyFontTextMesh scoreText, coinText, scorePercentText, coinPercentText, resultText;
	// Children Star1..Star3, each with an Icon child lit per star kept.
	public Transform StarTran;
	// Children RewardItem0..RewardItem3, each with a GameRewardItemData, as in GameRewardBox.
	public Transform RewardContainer;
	public GameObject OpenRewardBtn;
	[HideInInspector]
	public int scoreCount, coinCount;
	float playTime = 0.4f;
	Vector3 hidePos = new Vector3(0,1000,0);
	int level;
	int starCount;
	GameRewardItemData[] rewardItemArr = new GameRewardItemData[4];

	public void Init(){
		// Both panels start 1000 units off-screen on opposite sides and slide in over playTime.
		ScoreXunBaoTran.localPosition = hidePos;
		PlayerSkillTran.localPosition = -hidePos;
		ScoreXunBaoTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		PlayerSkillTran.DOLocalMove(Vector3.zero, playTime);
		level = SingletonBase<PlayerData>.Instance.GetSelectedLevel();
		starCount = MissionState.Instance.MissionAlreadyGet;
		SetCoinData();
		SetLevelData();
		SetRewardData();
		playerSkillBox.Init();
	}

	void SetCoinData(){
		// The multiplier is applied before rounding, as in ScoreWuJinBox.
		scoreCount = Mathf.RoundToInt(MonoSingletonBase<GameData>.Instance.ScoreCount*MonoSingletonBase<GameData>.Instance.ScorePercent);
		coinCount = Mathf.RoundToInt(MonoSingletonBase<GameData>.Instance.CollectCoin*MonoSingletonBase<GameData>.Instance.CoinPercent);

		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Coin, coinCount);
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Score, scoreCount);
		// The fruits ItemDropManager counted during the run.
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Pear, (int)MonoSingletonBase<GameData>.Instance.pearConut);
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Apple, (int)MonoSingletonBase<GameData>.Instance.appleConut);
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Ginseng, (int)MonoSingletonBase<GameData>.Instance.ginsengConut);
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Grape, (int)MonoSingletonBase<GameData>.Instance.grapeConut);
		SingletonBase<PlayerData>.Instance.AddItemNum(PlayerData.ItemType.Banana, (int)MonoSingletonBase<GameData>.Instance.bananaConut);

		scorePercentText.text = Mathf.RoundToInt((MonoSingletonBase<GameData>.Instance.ScorePercent-1)*100) + "%加成";
		coinPercentText.text = Mathf.RoundToInt((MonoSingletonBase<GameData>.Instance.CoinPercent-1)*100) + "%加成";

		// Each tween runs from 0 up to the value already credited, writing the field every frame.
		DOTween.To(
			() => scoreCount,
			(int x) => { scoreCount = x; },
			0,
			1.0f
		).From().OnUpdate(ChangeScoreAnim);

		DOTween.To(
			() => coinCount,
			(int x) => { coinCount = x; },
			0,
			1.0f
		).From().OnUpdate(ChangeCoinAnim);
	}

	/// <summary>
	/// One star or more passes the level. A better result raises the level's stars and the star
	/// total by the difference; levels are passed in order, so a new level is the next entry of the
	/// star list. The first level passed opens the endless mode.
	/// </summary>
	void SetLevelData(){
		for(int i = 1; i <= 3; i++){
			StarTran.FindChild("Star" + i).FindChild("Icon").gameObject.SetActive(i <= starCount);
		}
		if(starCount <= 0){
			resultText.text = "挑战失败";
			return;
		}
		resultText.text = "挑战成功";

		int oldStarCount = SingletonBase<PlayerData>.Instance.GetLevelStarState(level);
		if(starCount > oldStarCount){
			SingletonBase<PlayerData>.Instance.SetLevelStarCount(SingletonBase<PlayerData>.Instance.GetLevelStarCount() + starCount - oldStarCount);
			SingletonBase<PlayerData>.Instance.SetLevelStarState(level, starCount);
		}
		if(level > SingletonBase<PlayerData>.Instance.GetCurrentChallengeLevel()){
			SingletonBase<PlayerData>.Instance.SetCurrentChallengeLevel(level);
		}
		// Shown once the panel has slid in, as ScoreBox sets the back key's box after this Init.
		if(!SingletonBase<PlayerData>.Instance.GetIsUnlockWuJinState()){
			SingletonBase<PlayerData>.Instance.SetIsUnlockWuJinState(true);
			Invoke("ShowUnLockWuJinBox", playTime);
		}
	}

	void ShowUnLockWuJinBox(){
		UnLockWuJinBox.Instance.Show();
	}

	/// <summary>
	/// The boxes are offered once per level, on the first pass; XunBaoRewardData's row for the star
	/// count holds the four rewards.
	/// </summary>
	void SetRewardData(){
		bool hasReward = starCount > 0 && !SingletonBase<PlayerData>.Instance.CheckInRewardGiftGetedLevel(level);
		RewardContainer.gameObject.SetActive(hasReward);
		OpenRewardBtn.SetActive(hasReward);
		if(!hasReward){
			return;
		}
		int[] rewardIdArr = XunBaoRewardData.Instance.GetRewardIdArr(starCount);
		int[] rewardCountArr = XunBaoRewardData.Instance.GetRewardCountArr(starCount);
		for(int i = 0; i < 4; i++){
			rewardItemArr[i] = RewardContainer.FindChild("RewardItem" + i).GetComponent<GameRewardItemData>();
			// The type goes first, since the icon's scale depends on it.
			rewardItemArr[i].SetItemType(RewardData.Instance.GetItemType(rewardIdArr[i]));
			rewardItemArr[i].SetRewardIcon(RewardData.Instance.GetIconName(rewardIdArr[i]));
			rewardItemArr[i].SetCountText(rewardCountArr[i]);
			rewardItemArr[i].SetBoxSprite(starCount);
			rewardItemArr[i].SetSelectedSprite(false);
			rewardItemArr[i].ShowRewardContent(false);
		}
	}

	void ChangeScoreAnim(){
		scoreText.text = scoreCount.ToString();
	}
	void ChangeCoinAnim(){
		coinText.text = coinCount.ToString();
	}

	//button click
	/// <summary>
	/// Opens the four boxes, credits all four rewards and marks the level's reward as taken, then
	/// GameRewardBox lists them once the boxes have opened.
	/// </summary>
	void OpenRewardBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		OpenRewardBtn.SetActive(false);
		for(int i = 0; i < 4; i++){
			SingletonBase<PlayerData>.Instance.AddItemNum(rewardItemArr[i].GetItemType(), rewardItemArr[i].GetRewardCount());
			rewardItemArr[i].ShowRewardContent(true);
			rewardItemArr[i].SetSelectedSprite(true);
			rewardItemArr[i].ShowRewardParticle();
		}
		SingletonBase<PlayerData>.Instance.SetRewardGiftGetedLevel(level);
		Invoke("ShowRewardBox", 1.0f);
	}

	void ShowRewardBox(){
		GameRewardBox.Instance.InitData(rewardItemArr);
		GameRewardBox.Instance.Show();
	}

	void CloseOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);

		// Back to the level map, which moves on to the next level.
		LoadingPage.Instance.showUIBoxType = UIBoxType.DuplicateBox;
		LoadingPage.Instance.LoadScene("UIScene");
	}

	/// <summary>
	/// Replaying costs the level's strength as the level info box does; without enough strength the
	/// map opens instead, where strength can be had.
	/// </summary>
	void RestartBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		int useStrength = LevelData.Instance.GetUseStrength(level);
		if(SingletonBase<PlayerData>.Instance.GetItemNum(PlayerData.ItemType.Strength) < useStrength){
			LoadingPage.Instance.showUIBoxType = UIBoxType.DuplicateBox;
			LoadingPage.Instance.LoadScene("UIScene");
			return;
		}
		SingletonBase<PlayerData>.Instance.ReduceItemNum(PlayerData.ItemType.Strength, useStrength);
		LoadingPage.Instance.LoadScene("PlayGameScene");
	}

	void HomeBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
		LoadingPage.Instance.LoadScene("UIScene");
	}
}
