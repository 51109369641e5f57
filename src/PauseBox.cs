/*
 * Pause dialog for a run. Init caches the selected model and its levels. Show fills in distance,
 * score, time and the upgrade hint, pauses the active game data, slides the panel in from the
 * right and then drops its bottom strip in. Hide slides the panel out to the left, hands the back
 * key back to the game and opens GameResumeBox; the object is disabled once the slide ends. While
 * enabled, the box follows model changes so the upgrade hint stays current.
 */
using UnityEngine;
using DG.Tweening;

public class PauseBox : MonoBehaviour {

	public static PauseBox Instance;

	public Transform BottomTran;
	public EasyFontTextMesh distanceText;
	public EasyFontTextMesh scoreText;
	public EasyFontTextMesh timeText;

	public tk2dSprite roleSprite;

	public EasyFontTextMesh DescText;
	public GameObject UpgradeNode;
	public EasyFontTextMesh UpgradeNodeText;
	public EasyFontTextMesh UpgradeText;

	//判断是否最大等级
	int curLevel;
	int maxLevel;
	int modelId;

	float playTime = 0.4f;

	/// <summary>
	/// Show enters from x = 1000, and Hide leaves toward x = -1000, the negated value.
	/// </summary>
	Vector3 hidePos = new Vector3(1000, 0, 0);
	Vector3 topHidePos = new Vector3(0, 1000, 0);

	public void Init() {
		Instance = this;

		modelId = PlayerData.Instance.GetSelectedModel();
		curLevel = ModelData.Instance.GetLevel(modelId);
		maxLevel = ModelData.Instance.GetMaxLevel(modelId);
	}

	public void Show() {
		InitData();

		GameBackClickManage.Instance.CurType = GameDialogType.GamePauseBox;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;
		gameObject.SetActive(true);

		BottomTran.localPosition = new Vector3(0.0f, 20, 0);
		BottomTran.gameObject.SetActive(false);

		// Space runs pause SpaceGameData instead of GameData; only the data object in use is
		// paused.
		if (MonoSingletonBase<GameData>.Instance.isSpaceGame) {
			MonoSingletonBase<SpaceGameData>.Instance.IsPause = true;
		} else {
			MonoSingletonBase<GameData>.Instance.IsPause = true;
		}

		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.Dialog);
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GamePauseBox, 0f);

		transform.localPosition = hidePos;

		// Killing first stops a running Hide slide without firing its OnComplete, so a quick
		// reopen is not disabled by HideCallBack.
		DOTween.Kill(transform);
		transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack).OnComplete(ShowCallBack);
	}

	void ShowCallBack() {
		BottomTran.gameObject.SetActive(true);
		BottomTran.DOLocalMove(new Vector3(0.0f, -140, 0), playTime).SetEase(Ease.OutElastic);
	}

	public void Back() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}

	public void Hide() {
		DOTween.Kill(transform);
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.OutBack).OnComplete(HideCallBack);
		// Cur and Pre are swapped back from what Show set.
		GameBackClickManage.Instance.CurType = GameDialogType.Game;
		GameBackClickManage.Instance.PreType = GameDialogType.GamePauseBox;
		BlackBGController.Instance.HideBlackBG(GameDialogType.GamePauseBox, 0f);

		GameResumeBox.Instance.Show();
	}

	void HideCallBack() {
		gameObject.SetActive(false);
	}

	void OnEnable() {
		// Subscribed only while enabled, so a model change while paused refreshes the hint text
		// and the cached levels.
		PlayerData.Instance.UpdateModelChangeEvent += UpdateModel;
	}

	void OnDisable() {
		PlayerData.Instance.UpdateModelChangeEvent -= UpdateModel;
	}

	void UpdateModel(int modelId) {
		this.modelId = modelId;
		curLevel = ModelData.Instance.GetLevel(modelId);
		maxLevel = ModelData.Instance.GetMaxLevel(modelId);
		// Below max level the counter shows how many levels remain, so level 3 of 5 shows 2. At
		// max level a random tip replaces the text and the counter is hidden.
		if(curLevel < maxLevel){
			DescText.text = "升级可以增强" + ModelData.Instance.GetName(modelId) + "的战斗力";
			UpgradeNodeText.text = (maxLevel - curLevel).ToString();
			UpgradeNode.SetActive(true);
			UpgradeText.text = "升级";
		} else {
			DescText.text = TipsData.Instance.GetRandomContent();
			UpgradeNode.SetActive(false);
			UpgradeText.text = "满级";
		}
	}

	void InitData() {
		// Distance is truncated, so 152.9 shows as 152 followed by the unit suffix.
		distanceText.text = ((int)MonoSingletonBase<GameData>.Instance.RunDistance).ToString()+"米";

		scoreText.text = ((int)MonoSingletonBase<GameData>.Instance.WuJinHighestScore).ToString()+"分";

		// Seconds are truncated; the minutes count the hours in, so 3725 s shows as 62:05.
		System.TimeSpan timespan = new System.TimeSpan(0, 0, (int)MonoSingletonBase<GameData>.Instance.PlayUseTime);
		timeText.text = string.Format("{0:00}:{1:00}", (int)timespan.TotalMinutes, timespan.Seconds);

		// Sprite names are role_ plus the skill name of the cached model.
		roleSprite.SetSprite("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId(modelId));

		//判断满级以否
		UpdateModel(modelId);
	}

	/// <summary>
	/// Hide shows the resume box and its countdown.
	/// </summary>
	void ResumeBtnOnClick(){
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		Hide();
	}

	void HomeBtnOnClick() {
		QuitGameBox.Instance.Show();
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
	}

	void CloseOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, 101);
		Hide();
	}

	void UpgradeOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		// Opens the model box with true; the pause box is not hidden.
		GameModelBox.Instance.Show(true);
	}

	void PauseOnClick() {
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
		PauseBox.Instance.Show();
	}
}
