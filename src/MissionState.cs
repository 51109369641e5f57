/*
 * Drives the in-run mission bar for every mode except WuJin. Init reads the level's target string
 * and star thresholds, lays out the three star markers and draws the bar at zero. Each UpdateState
 * call with the current progress value first lets FinishMissionEvent award or take away a star,
 * then tweens the player icon and the progress fill to match. Mission id 11 runs in reverse: it
 * starts with all three stars and loses them as thresholds are crossed. FinishEffect pops a short
 * result label, and Win starts the delayed victory sequence.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;

public class MissionState : MonoBehaviour {
	public static MissionState Instance;
	//出现的任务图标SpriteManager
	public tk2dSprite MissonIcon;
	//奥特曼图标SpriteManager
	public tk2dSprite AotemanIcon;
	//进度条SpriteManager
	public tk2dSlicedSprite Progress;
	public Transform TargetTran;
	public Transform Star1Tran;
	public Transform Star2Tran;
	public Transform Star3Tran;
	public EasyFontTextMesh FinishMission;
	public tk2dTextMesh CurMissionCount;
	//初始的进度条长度
	float ProgressOriLength;
	//最大的进度条长度
	float ProgressMaxLength = 270f;

	/// <summary>
	/// Threshold per star, read from level data; index i belongs to the child named Star(i + 1)
	/// under TargetTran.
	/// </summary>
	int[] MissionStepCount;

	/// <summary>
	/// Stars currently held, from 0 to 3. Normal missions count the stars earned so far;
	/// time-limited ones count the stars still kept and start at 3.
	/// </summary>
	int missionAlreadyGet;
	public int MissionAlreadyGet {
		get {
			return missionAlreadyGet;
		}
	}

	Vector3 AotemanOriPos = new Vector3(-140, 0, 0);
	Vector3 AotemanMaxPos = new Vector3(130, 0, 0);

	/// <summary>
	/// Set by Init for mission id 11. It flips the star layout, the count format, the bar direction
	/// and the FinishEffect wording.
	/// </summary>
	bool isTimeLimitMission = false;

	SpawnPool itemPool;

	public void InitData(int modelId) {
		AotemanIcon.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
	}

	string[] targetArr;

	public void Init() {
		// WuJin mode hides the bar and returns before Instance is assigned, so Instance keeps
		// whatever it held before.
		if (PlayerData.Instance.GetGameMode().CompareTo("WuJin") == 0) {
			gameObject.SetActive(false);
			return;
		}

		InitData(PlayerData.Instance.GetSelectedModel());
		
		string levelTarget = LevelData.Instance.GetLevelTargetStr(PlayerData.Instance.GetSelectedLevel());

		// Element 0 names the icon sprite used by the bar, ShowMission and the flying icon;
		// element 2 is the mission text. A target string with fewer than three ':'-separated parts
		// throws when element 2 is read.
		targetArr = levelTarget.Split(':');

		Instance = this;
		gameObject.SetActive(true);
		if(itemPool == null){
			itemPool = PoolManager.Pools["ItemPool"];
		}

		if(LevelData.Instance.GetMissionId(PlayerData.Instance.GetSelectedLevel()) == 11) {
			isTimeLimitMission = true;
			missionAlreadyGet = 3;
		} else {
			isTimeLimitMission = false;
			missionAlreadyGet = 0;
		}
		
		// Time-limited missions put the mission icon at the right end and the stars toward the
		// left; normal missions mirror that layout.
		if(isTimeLimitMission) {
			MissonIcon.transform.localPosition = new Vector3(130, 0, 0);
			AotemanIcon.transform.localPosition = AotemanOriPos;

			Star1Tran.localPosition = new Vector3(-140f, 0, 0);
			Star2Tran.localPosition = new Vector3(-50, 0, 0);
			Star3Tran.localPosition = new Vector3(40, 0, 0);
		} else {
			MissonIcon.transform.localPosition = new Vector3(-140, 0, 0);
			AotemanIcon.transform.localPosition = AotemanOriPos;

			Star1Tran.localPosition = new Vector3(-50, 0, 0);
			Star2Tran.localPosition = new Vector3(40, 0, 0);
			Star3Tran.localPosition = new Vector3(130, 0, 0);
		}

		ShowMission.Instance.SetMissionIcon(targetArr[0]);
		ShowMission.Instance.SetMissionText(targetArr[2]);

		MissonIcon.SetSprite(targetArr[0]);

		MissionStepCount = LevelData.Instance.GetLevelTargetCountArr(PlayerData.Instance.GetSelectedLevel());

		// Only as many Star children are filled as there are thresholds. Time-limited stars show a
		// bare number and their icon from the start; normal ones show X plus the count and keep
		// the icon hidden until earned.
		for(int i = 0; i < MissionStepCount.Length; i++) {
			
			if(isTimeLimitMission) {
				TargetTran.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = MissionStepCount[i].ToString();
				TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(true);
			} else {
				TargetTran.FindChild("Star" + (i + 1)).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + MissionStepCount[i];
				TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(false);
			}
		}
		// Draws the bar at zero. In normal missions the num == 0 check returns before any tween,
		// so the icon stays where it was placed above.
		UpdateState(0);

		FinishMission.gameObject.SetActive(false);
	}

	public void UpdateState(float num) {
		float barFill = 0;
		float ratio;
		
		// Rounds down to an int, so 12.7 counts as 12 both for the star thresholds and for the
		// shown count.
		int count = int.Parse(Mathf.Floor(num).ToString());
		// Runs before the fill is computed, so missionAlreadyGet already reflects any star just
		// gained or lost.
		FinishMissionEvent(count);

		if(isTimeLimitMission) {
			if(missionAlreadyGet > 0 && missionAlreadyGet < 3){
				// Counts down between thresholds: with steps {30, 60, 90}, stage 1 and num 40 give
				// (30 - 40) * 0.33 / (30 - 60) = 0.11, so barFill = 0.11.
				ratio = (MissionStepCount[missionAlreadyGet - 1] - num) * 0.33f / (MissionStepCount[missionAlreadyGet - 1] - MissionStepCount[missionAlreadyGet]);
				barFill = (missionAlreadyGet - 1) * 0.33f + ratio;
			} else if(missionAlreadyGet == 3) {
				barFill = 1;
			} else {
				barFill = 0;
			}
			
			if(barFill < 0) {
				barFill = 0;
			}
		} else {
			if(missionAlreadyGet > 0 && missionAlreadyGet < 3){
				// With steps {10, 20, 30}, stage 1 and num 15 give (15 - 10) * 0.33 / (20 - 10) =
				// 0.165, so barFill = 0.495.
				ratio = (num - MissionStepCount[missionAlreadyGet - 1]) * 0.33f / (MissionStepCount[missionAlreadyGet] - MissionStepCount[missionAlreadyGet - 1]);
				barFill = missionAlreadyGet * 0.33f + ratio;
			} else {
				// Stage 0 fills the first third: with a first step of 10 and num 5, 5 * 0.33 / 10
				// = 0.165. Stage 3 also lands here but is clamped to 1 below.
				barFill = num * 0.33f / MissionStepCount[0];
			}
			if(barFill > 1 || missionAlreadyGet >= 3) {
				barFill = 1;
			}
		}

		if (isTimeLimitMission) {
			CurMissionCount.text = count.ToString();
		} else {
			CurMissionCount.text = "X" + count;
			// Zero progress updates the text but skips the flying icon and the bar tween.
			if(num == 0) {
				return;
			}
			if(QualitySetting.IsHighQuality) {
				// On high quality only, a pooled UIMissionIcon flies from (-70, -350) with the
				// mission sprite.
				itemPool.Spawn("UIMissionIcon").GetComponent<UIMissinAnim>().Anim(new Vector3(-70, -350, 0), targetArr[0]);
			}
		}

		// The icon slides from x = -140 to x = 130; barFill = 0.5 puts it at x = -5.
		Vector3 aotemanNewPos = AotemanOriPos + new Vector3((AotemanMaxPos.x - AotemanOriPos.x) * barFill, 0, 0);
		// Width grows from ProgressOriLength toward 270 in proportion to barFill, while the height
		// stays as it is.
		Vector2 progressNewLength = new Vector2(ProgressOriLength + (ProgressMaxLength - ProgressOriLength) * barFill, Progress.dimensions.y);
		AotemanIcon.transform.DOLocalMove(aotemanNewPos, 0.3f);
		// dimensions is tweened through getter and setter lambdas because it is a property, not a
		// transform.
		DOTween.To(() => Progress.dimensions, x => Progress.dimensions = x, progressNewLength, 0.3f);
	}

	/// <summary>
	/// Takes the floored count from UpdateState and updates missionAlreadyGet, the star icons and
	/// the result label.
	/// </summary>
	void FinishMissionEvent(float num) {
		if(isTimeLimitMission) {
			// Scans from the highest star down; the first threshold still above num sets the
			// remaining stars, none once num reaches the last, and any change announces a lost star.
			for(int i=3; i>=0; i--) {
				if(i == 0 || num < MissionStepCount[i - 1]) {
					if(missionAlreadyGet != i) {
						TargetTran.FindChild("Star" + (i + 1)).FindChild("Icon").gameObject.SetActive(false);
						StartCoroutine("FinishEffect", (i + 1).ToString());
					}
					missionAlreadyGet = i;
					break;
				}
			}
		} else {
			// Checks the highest star first, so one call awards only the highest threshold reached
			// above missionAlreadyGet and jumps straight to it. Stars already held never fire
			// again.
			for(int i=3; i>0; i--) {
				//任务达成
				if(num >= MissionStepCount[i - 1] && i > missionAlreadyGet) {
					// Picks a voice from model kinds 1 to 7, excluding the player's own kind, and
					// plays it with id kind * 100 + 1, so kind 4 gives 401.
					int modelId = Random.Range(1, 8);
					while(modelId == IDTool.GetModleKind(PlayerData.Instance.GetSelectedModel())) {
						modelId = Random.Range(1, 8);
					}
					AudioManger.Instance.PlaySound(AudioManger.SoundName.CompleteMission, modelId * 100 + 1);
					
					missionAlreadyGet = i;
					tempTran = TargetTran.FindChild("Star" + i).FindChild("Icon");
					tempTran.localScale = Vector3.one;
					TargetTran.FindChild("Star" + i).FindChild("Icon").gameObject.SetActive(true);
					// After the scale is reset to one, From() makes the icon shrink from 3.2 times
					// its size back to normal with an elastic ease.
					tempTran.DOScale(new Vector3(3.2f, 3.2f, 3.2f), 0.5f).SetEase(Ease.OutElastic).From();
					
					StartCoroutine("FinishEffect", i.ToString());
					break;
				}
			}
		}
	}

	[HideInInspector]
	public Transform tempTran;
	/// <summary>
	/// Shows a failure message for target Id in time-limited missions and a completion message
	/// otherwise. The label grows over 0.3 s, holds until 1.3 s after the start, shrinks over 0.3 s
	/// and is then disabled.
	/// </summary>
	IEnumerator FinishEffect(string Id) {
		if(isTimeLimitMission) {
			FinishMission.text = "目标 " + Id + " 失败";
		} else {
			FinishMission.text = "目标 " + Id + " 完成";

			switch(int.Parse(Id)) {
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
			}
		}
		FinishMission.gameObject.SetActive(true);
		FinishMission.transform.localScale = Vector3.zero;
		FinishMission.transform.DOScale(Vector3.one, 0.3f);
		
		yield return new WaitForSeconds(1.3f);

		FinishMission.transform.DOScale(Vector3.zero, 0.3f);
		yield return new WaitForSeconds(0.3f);
		FinishMission.gameObject.SetActive(false);
	}

	//游戏中3目标全部获得
	public void Win() {
		StartCoroutine("DelayWin");
	}

	/// <summary>
	/// Input, the back key and event handling are disabled before the 1.5 s delay, so no tap can
	/// interrupt the win sequence; a fall in the delay ends the run instead of the win.
	/// </summary>
	IEnumerator DelayWin() {
		PlayerController.Instance.touchInput = false;
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;

		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.Nothing);

		// MainLeft sends a Right input and MainRight a Left input; any other position sends none.
		if(PlayerController.Instance.CurRunRoadPosition == RoadPosition.MainLeft){
			PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Right);
		} else if(PlayerController.Instance.CurRunRoadPosition == RoadPosition.MainRight){
			PlayerController.Instance.SetPlayerInput(PlayerController.DirectionInput.Left);
		}

		PlayerUI.Instance.HidePlayerUI(1f);

		PlayerController.Instance.playerParticleManager.StopPlayerAllParticle();

		MonoSingletonBase<GameData>.Instance.StopUsePower();
		
		yield return new WaitForSeconds(1.5f);
		// A fall in the wait ends the run through the reborn box instead.
		if(MonoSingletonBase<GameData>.Instance.IsDead) {
			yield break;
		}

		MonoSingletonBase<GameData>.Instance.Win();

		MonoSingletonBase<CreateItemGroupManage>.Instance.Win();

		CameraFollow.Instance.Win();
		//镜头拉近
		CameraController.Instance.Win();
		//阴影灰掉
		PlayerController.Instance.shadowController.HideShadow();
	}
}
