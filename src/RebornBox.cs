/*
 * Shows the in-game revive dialog with the selected role's portrait and upgrade hint, and turns a
 * button press into a free revive, a paid revive or a loss. Init caches the selected model. Show
 * fills the role info, runs the guide check and then lays out the pay text and buttons. Hide
 * restores the game layer and slides the box away. IsGuide, set by ShowGuide, must be known before
 * PayVersionSetting and Show's layout read it. Model changes that arrive while the box is enabled
 * refresh the upgrade text through UpdateModel.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class RebornBox : MonoBehaviour
{
	/// <summary>
	/// Set by Init, and RebornGuide calls RebornAnim through it, so Init must run before the guide
	/// can be used.
	/// </summary>
	[HideInInspector]
	public static RebornBox Instance;

	public Transform BottomTran;
	public Transform ContentTran;

	public GameObject UpgradeNode;
	public EasyFontTextMesh UpgradeNodeText;
	public EasyFontTextMesh UpgradeText;

	public tk2dSprite roleSprite;
	public EasyFontTextMesh roleNameText;
	public EasyFontTextMesh roleHintText;

	public EasyFontTextMesh DescText;
	public EasyFontTextMesh TipText;
	public EasyFontTextMesh BuyText;
	
	public GameObject BuyBtn;
	public GameObject CancelBtn;
	public GameObject CloseBtn;

	public tk2dSprite CloseSprite;

	/// <summary>
	/// The selected model and its level range, filled by Init and replaced by UpdateModel whenever
	/// the model-change event fires.
	/// </summary>
	private int modelId;
	private int curLevel;
	private int maxLevel;

	/// <summary>
	/// True when ShowGuide opened a guide during this Show.
	/// </summary>
	bool IsGuide = false;

	/// <summary>
	/// Slide duration in seconds, used both for the bottom panel's entry and for the hide movement
	/// toward hidePos.
	/// </summary>
	private float playTime = 0.4f;
	private Vector3 hidePos = new Vector3(1000,0,0);

	//初始化
	public void Init ()
	{
		Instance = this;

		//获取当前选择的角色
		modelId = PlayerData.Instance.GetSelectedModel();
		//当前角色的等级
		curLevel = ModelData.Instance.GetLevel(modelId);
		//当前角色的最大等级
		maxLevel = ModelData.Instance.GetMaxLevel(modelId);
	}

	private void ShowGuide()
	{
		// The upgrade guide takes priority when IDTool reports a level below 2 for GameData's
		// selected model and its flag is on. Otherwise the revive guide opens if its flag is on,
		// so at most one guide opens per Show.
		if (IDTool.GetLevel(GameData.Instance.selectedModelId) < 2 && PlayerData.Instance.GetShowUpgradeGuide ()) {
			UpgradeGuide.Instance.Show();
			IsGuide = true;
		}else if(PlayerData.Instance.GetShowRebornGuide()){
			RebornGuide.Instance.Show();
			IsGuide = true;
		}else{
			IsGuide = false;
		}
	}

	//显示
	public void Show(){
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;

		// Fills the portrait, name and upgrade text before activation, so the box never appears
		// with a previous model's data.
		setRoleInfo();

		gameObject.SetActive(true);
		// A hide still sliding off is stopped, so its callback cannot deactivate this box.
		DOTween.Kill(transform);
		transform.localPosition = Vector3.zero;
		
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameRebornBox, 0);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);
		
		GameBackClickManage.Instance.CurType = GameDialogType.GameRebornBox;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;

		// Must run before PayVersionSetting, which reads IsGuide to decide whether the cancel
		// button may appear.
		ShowGuide();

		PayVersionSetting();
        // With a guide open, the bottom panel goes straight to its final y of -115 and the pay tip
        // is hidden. Otherwise it starts at y 45 and ShowCallBack slides it down.
        if(IsGuide){
            ContentTran.localPosition = new Vector3(0,-15,0);
            TipText.gameObject.SetActive(false);
            BuyText.text = "免费复活";
            BottomTran.gameObject.SetActive(true);
			BottomTran.localPosition = new Vector3(0, -115, 0);
        }else{
			ContentTran.localPosition = new Vector3(0,-25,0);
            // A free revive keeps the pay tip hidden, as PayVersionSetting left it.
            TipText.gameObject.SetActive(GameData.Instance.RebornTime <= 0);
            BottomTran.gameObject.SetActive(false);
			BottomTran.localPosition = new Vector3(0, 45, 0);
			ShowCallBack();
        }

	}

	private void ShowCallBack()
	{
		BottomTran.gameObject.SetActive(true);
		// OutElastic overshoots past y -115 and then settles there over playTime seconds.
		BottomTran.DOLocalMove (new Vector3 (0, -115, 0), playTime, false).SetEase(Ease.OutElastic);
	}

	// 返回
	public void Back ()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
	}
	//隐藏
	public void Hide(){

		// Deactivates at once. The slide to hidePos below still runs on the transform, and
		// HideCallBack deactivates again when it ends.
		gameObject.SetActive(false);

		BlackBGController.Instance.HideBlackBG(GameDialogType.GameRebornBox, 0);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.UI);
		
		// Hands back-key handling to the game, with the pause box as the previous type.
		GameBackClickManage.Instance.CurType = GameDialogType.Game;
		GameBackClickManage.Instance.PreType = GameDialogType.GamePauseBox;

		transform.DOLocalMove(hidePos, playTime, false).SetEase(Ease.OutBack).OnComplete(HideCallBack);
	}

	private void PayVersionSetting()
	{
		// Turned on first so each Show starts from a visible tip. The free-revive branch below can
		// turn it off again.
		TipText.gameObject.SetActive(true);
		if (PlayerData.Instance.GetPayVersionEnable()) {
			PayJsonDataHelperMethod.SetHintText(PayJsonType.Reborn, TipText);
			PayJsonDataHelperMethod.SetCloseBtnSprite(PayJsonType.Reborn, CloseSprite);

			// Invariant culture parses the cost string with a dot separator whatever the device
			// locale, so "6.0" gives 6.
			float cost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.Reborn), System.Globalization.CultureInfo.InvariantCulture);
			BuyText.text = PayJsonData.Instance.GetButtonText (PayJsonType.Reborn, cost);
		} else {
			TipText.text = PayTipsData.Instance.GetTipText ((int)PayItemType.Reborn);
			BuyText.text = PayTipsData.Instance.GetBuyText ((int)PayItemType.Reborn);
		}

		// A free revive that is left overrides either pay text with the free label.
		if (GameData.Instance.RebornTime > 0) {
			TipText.gameObject.SetActive(false);
			BuyText.text = "免费复活";
		}

		// The cancel button appears only when the platform asks for it, no free revives remain and
		// no guide is open. Buy and cancel then sit side by side at x 100 and x -100.
		if (PlatformSetting.Instance.ShowCancelBtn && GameData.Instance.RebornTime <= 0  && !IsGuide) {
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(true);
			CloseBtn.SetActive(false);
			BuyBtn.transform.localPosition = new Vector3(100, -130,0);
			CancelBtn.transform.localPosition = new Vector3(-100, -130,0);
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(200,80,0);
			BuyBtn.GetComponent<BoxCollider>().center = Vector3.zero;
		}else{
			BuyBtn.SetActive(true);
			CancelBtn.SetActive(false);
			CloseBtn.SetActive(true);
			BuyBtn.transform.localPosition = new Vector3(0, -130,0);
			// The collider is 400 by 300 with its centre raised 100, so it spans local y -50 to
			// 250 and also takes taps above the button.
			BuyBtn.GetComponent<BoxCollider>().size = new Vector3(400,300,0);
			BuyBtn.GetComponent<BoxCollider>().center = new Vector3(0,100,0);
		}
	}

	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}

	#region 监听属性变化
	//事件监听
	void OnEnable()
	{
		// Pairs with the removal in OnDisable, so only an enabled box reacts to model changes.
		PlayerData.Instance.UpdateModelChangeEvent += UpdateModel;
	}
	//取消事件监听
	void OnDisable()
	{
		PlayerData.Instance.UpdateModelChangeEvent -= UpdateModel;
	}
	
	/// <summary>
	/// 更新当前角色信息
	/// </summary>
	/// <param name="modelId">角色ID</param>
	private void UpdateModel(int modelId)
	{
		// For example, level 3 of a maximum of 5 shows 2 in the upgrade badge. At the maximum
		// level the badge hides and a random tip replaces the description.
		this.modelId = modelId;
		
		curLevel = ModelData.Instance.GetLevel(modelId);
		maxLevel = ModelData.Instance.GetMaxLevel(modelId);
		
		if (curLevel < maxLevel) {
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
	#endregion

	private void setRoleInfo()
	{
		// The sprite name is built as role_ plus the model's skill name, so the sprite collection
		// needs a matching entry.
		roleSprite.SetSprite("role_" + PlayerData.Instance.GetPlayerSkillNameByModelId (modelId));
		roleNameText.text = ModelData.Instance.GetName(modelId);
		roleHintText.text = "快站起来追她啊!";
		UpdateModel (modelId);
	}

	private void PayCallBack(string result)
	{
		// Only an exact "Success" result revives the player. Any other result just logs.
		if (result.CompareTo ("Success") == 0) {
			Hide();
			// During a role relay, the relay is cancelled instead of calling Reborn.
			if(GameData.Instance.isRoleRelay){
				PlayerController.Instance.CancelRoleRelay();
			}else{
				GameData.Instance.Reborn();
			}
			// Reports the purchase with the game mode and the selected level, written as Level_
			// plus its number.
			CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.Purchase_Reborn, 
			                            new string[]{"选择模式",PlayerData.Instance.GetGameMode(),
				"选择关卡","Level_" + PlayerData.Instance.GetSelectedLevel()});
		} else {
			Debug.Log("Fail");
		}
	}


	private void RebornOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// RebornTime counts free revives, and one is spent before hiding and reviving. With none
		// left, a payment is requested and PayCallBack finishes the revive.
		if (GameData.Instance.RebornTime > 0) {
			GameData.Instance.RebornTime--;
			Hide();
			GameData.Instance.Reborn();
		} else {
			PayBuild.PayBuildPayManage.Instance.Pay (13, PayCallBack);
		}
	}

	public void RebornAnim()
	{
		// Revives without spending RebornTime or paying. This is the path a tap in RebornGuide
		// ends on.
		Hide();
		GameData.Instance.Reborn();
	}
	
	//升级
	private void UpgradeOnClick ()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		// Opens the model box over this one. If the model-change event fires while this box is
		// enabled, UpdateModel refreshes the texts.
		GameModelBox.Instance.Show (true);
	}
	
	private void CloseOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		// Closing gives up the revive: the box hides and the run ends through Loss.
		Hide();
		GameData.Instance.Loss();
	}
}
