/*
 * Shows the selected character model with its upgrade panel as a second-level dialog. Init spawns
 * the model from the "ModelPool" pool into ModelContainer, moves it to layer 16, readies its
 * AnimatorManager and caches the two tk2d cameras. Show and Hide switch those cameras between
 * stretch-to-fit and fit-visible scaling. Show slides the three panel parts in and, once the
 * bottom part lands, starts a loop that alternates the model's Show animation with Idle; it also
 * opens GameMoneyBox and may trigger the one-key full-level offer. Init must run before Show or
 * Hide, since both use the cached cameras.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class GameModelBox : MonoBehaviour 
{
	#region Variable

	public static GameModelBox Instance;

	public GameUpgradePart upgradePart;
	public Transform TopPartTran;
	public Transform CenterPartTran;
	public Transform BottomPartTran;
	public GameBackgroudEffect gameUIBG;

	public Transform ModelContainer;
	public GameObject ModelCamera;

	private tk2dCamera UICamera;
	private tk2dCamera GameDialogCamera;

	private int modelId;
	private AnimatorManager animManager;

	/// <summary>
	/// True when Show was called without the update sound; PayVersionSetting then does nothing.
	/// </summary>
	private bool isGuide ;

	private float playTime = 0.5f;

	private float randomDeltaTime = 6f;

	#endregion

	#region Public Function

	public void Init()
	{
		Instance = this;

		modelId = PlayerData.Instance.GetSelectedModel();
		
		upgradePart.Init(modelId);	

		SpawnPool pool = PoolManager.Pools["ModelPool"];
		// The prefab name comes from the selected model id read above; the spawned model is then
		// reset to the container's origin at unit scale.
		Transform model = pool.Spawn(ModelData.Instance.GetPrefabName(modelId));
		model.parent = ModelContainer;
		model.localPosition = new Vector3(0, 0, 0);						
		model.localRotation = Quaternion.Euler(0, 0, 0);
		model.localScale = Vector3.one;							
		model.gameObject.SetActive(true);

		// Unity layers do not pass to children, so the whole hierarchy is set to layer 16 one
		// object at a time.
		ChangeLayer(model.gameObject, 16);
		
		animManager = model.GetComponent<AnimatorManager>();
		animManager.Init(false);
		animManager.Idle();

		// The cameras are looked up only once; a second Init keeps the cached ones.
		if(UICamera == null)
		{
			UICamera = GameObject.Find("UICamera").GetComponent<tk2dCamera>();
		}

		if(GameDialogCamera == null)
		{
			GameDialogCamera = UIManager.Instance.dialogCamera.GetComponent<tk2dCamera>();
		}
	}
		
	private void ChangeLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		for(int i = 0; i < obj.transform.childCount; i++)
		{
			ChangeLayer(obj.transform.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// Plays Show and, 3 seconds later, PlayAnim returns to Idle and schedules the next Show 5 to
	/// 10 seconds after that. Cancelling both pending names first keeps only one call queued in the
	/// loop.
	/// </summary>
	private void PlayModelAnim()
	{
		animManager.Show();
		CancelInvoke("PlayAnim");
		CancelInvoke("PlayModelAnim");
		Invoke("PlayAnim", 3);
	}

	private void PlayAnim()
	{
		randomDeltaTime = UnityEngine.Random.Range(5f, 10f);
		animManager.Idle();
		CancelInvoke("PlayAnim");	
		CancelInvoke("PlayModelAnim");
		Invoke("PlayModelAnim", randomDeltaTime);
	}
	public void Show(bool playUpdateSound = true)
	{
		if(playUpdateSound)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.UpdateUI);
		}

		// Calling Show(false) marks a guide pass, which skips the upgrade offer in
		// PayVersionSetting.
		isGuide = !playUpdateSound ;

		GameBackClickManage.Instance.PreType = GameBackClickManage.Instance.CurType;
		GameBackClickManage.Instance.CurType = GameDialogType.GameModelBox;

		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		gameUIBG.ShowStarParticle();
		ModelCamera.SetActive(true);

		// The parts start off-screen to the left, right and below, and move into place over 0.5
		// seconds.
		TopPartTran.localPosition = new Vector3(-400, 120, 0);
		TopPartTran.DOLocalMove(new Vector3(0, 120, 0), playTime).SetEase(Ease.OutElastic);

		CenterPartTran.localPosition = new Vector3(400, -180, 0);
		CenterPartTran.DOLocalMove(new Vector3(0, -180, 0), playTime).SetEase(Ease.OutElastic);

		BottomPartTran.localPosition = new Vector3(0, -1000, 0);
		// The animation loop starts only when the bottom part finishes moving.
		BottomPartTran.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic).OnComplete(PlayModelAnim);

		GameMoneyBox.Instance.Show();
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.SecondDialog);

		UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;
		GameDialogCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;

		PayVersionSetting();

	}
		
	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}

	public void Hide()
	{
		AudioManger.Instance.StopSound(AudioManger.SoundName.UpdateUI);
		UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;
		GameDialogCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;
		// Returns back-key focus to the stored previous dialog and resets PreType to Game.
		GameBackClickManage.Instance.CurType = GameBackClickManage.Instance.PreType;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;
		gameUIBG.StopStarParticle();
		gameObject.SetActive(false);
		ModelCamera.SetActive(false);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);
		BlackBGController.Instance.HideBlackBG(GameDialogType.GameModelBox);

	}	


	private void PayVersionSetting()
	{
		if(isGuide)
		{
			return;
		}
		if(PlayerData.Instance.GetPayVersionEnable() && PlayerData.Instance.IsLiBaoType() && PlayerData.Instance.GetCurrentChallengeLevel() >= 3)
		{
			PayVersionController.enterGameModelUpdateBoxCount ++;
			// The counter rises on each qualifying show, and only odd counts open the offer: the
			// first show (count 1) offers it, the second (2) does not. A model already at its max
			// level never gets the offer.
			if(PayVersionController.enterGameModelUpdateBoxCount % 2 == 1 && IDTool.GetLevel(modelId) < ModelData.Instance.GetMaxLevel(modelId))
			{
				upgradePart.UpgradeToFullLevelOnClick();
			}
		}
	}	
	#endregion

	#region Button CallBack

	/// <summary>
	/// Unlike Back, this also hides the money box that Show opened.
	/// </summary>
	public void BackOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
		GameMoneyBox.Instance.Hide();
	}
	#endregion
}
