/*
 * Shows the endless-mode result panel. Init slides the score panel and the skill panel into place,
 * then SetCoinData works out the rewards from GameData, credits them to PlayerData, and updates
 * the record display. It then sends an event and animates the four totals counting up. The button
 * handlers play a click sound and load another scene.
 */
using UnityEngine;
using DG.Tweening;
public class ScoreWuJinBox : MonoBehaviour {
	public Transform ScoreWuJinTran;
	public Transform PlayerSkillTran;
	public EasyFontTextMesh scoreText, coinText, scorePercentText, coinPercentText, runDistanceText, KickCountText,
	recordText,newRecordText;
	public Transform playerSkillTran;
	public GamePlayerSkillBox  playerSkillBox;
	[HideInInspector]
	public int scoreCount, coinCount, runDistance,kickCount;
	float playTime = 0.4f;
	/// <summary>
	/// Init places the score panel 1000 units above its resting spot and the skill panel 1000 below
	/// (negated), then tweens both to zero.
	/// </summary>
	Vector3 hidePos = new Vector3(0,1000,0);
	public void Init(){
		ScoreWuJinTran.localPosition = hidePos;
		PlayerSkillTran.localPosition = -hidePos;
		ScoreWuJinTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
		PlayerSkillTran.DOLocalMove(Vector3.zero, playTime);
		// Each call credits the rewards to PlayerData again, so calling Init twice pays out twice.
		SetCoinData();
		playerSkillBox.Init();
	}

	void SetCoinData(){
		// The rewards apply multipliers and then round: a score of 1200 at ScorePercent 1.25 gives
		// 1500, and 33 coins at 1.5 gives 49.5, which rounds to 50.
		scoreCount =Mathf.RoundToInt( MonoSingletonBase<GameData>.Instance.ScoreCount*MonoSingletonBase<GameData>.Instance.ScorePercent);
		coinCount = Mathf.RoundToInt(  MonoSingletonBase<GameData>.Instance.CollectCoin*MonoSingletonBase<GameData>.Instance.CoinPercent );
		runDistance = Mathf.RoundToInt( MonoSingletonBase<GameData>.Instance.RunDistance ) ;
		kickCount = Mathf.RoundToInt( MonoSingletonBase<GameData>.Instance.kickCount );
	
		SingletonBase<PlayerData>.Instance.AddItemNum( PlayerData.ItemType.Coin ,coinCount);
		SingletonBase<PlayerData>.Instance.AddItemNum( PlayerData.ItemType.Score,scoreCount );
		// This shows the bonus above 1x as a percent: 1.25 becomes (0.25×100) = 25, and a 1.0
		// multiplier shows 0.
		scorePercentText.text = Mathf.RoundToInt(( MonoSingletonBase<GameData>.Instance.ScorePercent-1 )*100)  +"%加成";
		coinPercentText.text = Mathf.RoundToInt(( MonoSingletonBase<GameData>.Instance.CoinPercent-1 )*100) + "%加成";
		// The test is strictly greater, so a score equal to the best goes to the else branch and
		// shows a gap of 0.
		if(scoreCount> MonoSingletonBase<GameData>.Instance.WuJinHighestScore){
			recordText.gameObject.SetActive(false);
			newRecordText.gameObject.SetActive(true);
			newRecordText.text = "新纪录："+ scoreCount;
			SingletonBase<PlayerData>.Instance.SetWuJinHighestScroe(scoreCount);
		}
		else{
			recordText.gameObject.SetActive(true);
			newRecordText.gameObject.SetActive(false);
		  	recordText.text = "还差"+(MonoSingletonBase<GameData>.Instance.WuJinHighestScore - scoreCount) + "分即可" ;
		}
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Level_WuJin, new string[]{
			"选择模式",SingletonBase<PlayerData>.Instance.GetGameMode()
		});

		// From() makes each tween start at 0 and run up to the value already stored, over one
		// second. While it runs, the field holds the in-between value, and OnUpdate copies it into
		// the text.
		DOTween.To(
			() => scoreCount,
			(int x) => { scoreCount =x;},
			0,              
			1.0f        
		).From().OnUpdate(ChangeScoreAnim);

		DOTween.To(
			() => coinCount,
			(int x) => { coinCount = x; },
			0,              
			1.0f        
		).From().OnUpdate(ChangeCoinAnim);

		DOTween.To(
			() => runDistance,
			(int x) => { runDistance = x;},
			0,              
			1.0f        
		).From().OnUpdate(ChangeRunDistanceAnim);

		DOTween.To(
			() => kickCount,
			(int x) => { kickCount = x;},
			0,              
			1.0f        
		).From().OnUpdate(ChangeKickCountAnim);
	}
	void ChangeScoreAnim(){
		scoreText.text = scoreCount.ToString();
	}
	void ChangeCoinAnim(){
		coinText.text = coinCount.ToString();
	}
	void ChangeRunDistanceAnim(){
		runDistanceText.text = runDistance.ToString();
	}
	void ChangeKickCountAnim(){
		KickCountText.text = kickCount.ToString();
	}

	//button click
	void CloseOnClick(){
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);

		// The main-interface box type is set before loading the scene. RestartBtnOnClick leaves it
		// unchanged.
		LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
		LoadingPage.Instance.LoadScene("UIScene");
	}


	void RestartBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		LoadingPage.Instance.LoadScene("PlayGameScene");
	}
	void HomeBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		LoadingPage.Instance.showUIBoxType = UIBoxType.MainInterface;
		LoadingPage.Instance.LoadScene("UIScene");
	}
}
