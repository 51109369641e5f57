/*
 * Shows an in-game helper dialog that offers two paired options, a free one on the left and a paid
 * one on the right, and applies the chosen one. InitData pauses the game, turns the level gift
 * value into a GameHelpType and derives the two help ids that later lookups use. Show scales or
 * slides the box in and registers it with the back-click, black background and event-layer
 * controllers; Hide undoes that and unpauses. The left and right buttons only switch
 * selectedHelpType and the labels. SureBtnOnClick applies a free option at once, or goes through
 * PayEvent and PayEventCallBack for a paid one, which also grants the gift and marks the level
 * gift as taken.
 */
using UnityEngine;
using DG.Tweening;

public class GameHelpBox : MonoBehaviour 
{
	#region Variable

	/// <summary>
	/// Set by Init, so Init must run before any caller uses Instance.
	/// </summary>
	[HideInInspector]
	public static GameHelpBox Instance;

	public EasyFontTextMesh TipText;
	public EasyFontTextMesh PayBtText;
	public tk2dSprite LeftIconSprite;
	public tk2dSprite RightIconSprite;
	public EasyFontTextMesh TitleText;
	public EasyFontTextMesh DescriptionText;
	public tk2dSprite LeftTargetIconSprite;
	public EasyFontTextMesh LeftTargetNameText;
	public GameObject LeftSelected;
	public tk2dSprite RightTargetIconSprite;
	public EasyFontTextMesh RightTargetNameText;
	public GameObject RightSelected;
	public tk2dSprite GiftIconSprite;
	public EasyFontTextMesh GiftCountText;

	public GameObject closeBtnGO;

	/// <summary>
	/// Duration in seconds of both the show and the hide tween.
	/// </summary>
	private float playTime = 0.4f;
	/// <summary>
	/// The low-quality Show slides in from +1000 on y, and Hide slides to the negation, so the box
	/// leaves toward -1000 rather than the way it came.
	/// </summary>
	private Vector3 hidePos = new Vector3(0, 1000, 0);

	private int levelGift;
	/// <summary>
	/// Rows in GameHelpBoxData for the left (free) and right (paid) option, both set by InitData.
	/// </summary>
	private int leftHelpId;
	private int rightHelpId;

	/// <summary>
	/// Fixed by InitData; the button handlers read it to pick between the run pair and the power
	/// pair.
	/// </summary>
	private GameHelpType initHelpType;
	/// <summary>
	/// Changed by the left and right buttons; SureBtnOnClick, PayEventCallBack, PayVersionSetting
	/// and every analytics event read it.
	/// </summary>
	private GameHelpType selectedHelpType;

	#endregion

	#region Public Function

	public void Init()
	{
		Instance = this;
	}

	/// <summary>
	/// Must run before Show, because PayVersionSetting inside Show reads selectedHelpType.
	/// </summary>
	public void InitData(int levelGift)
	{
		// Play stays paused while the dialog is open; Hide clears the flag, including after a
		// successful purchase.
		GameData.Instance.IsPause = true;


		this.levelGift = levelGift;

		initHelpType = (GameHelpType)levelGift;
		selectedHelpType = initHelpType;

		// Free types pair their own value with the next one, and pay types pair theirs with the
		// previous one, so the left id is always one below the right id. For example, a free value
		// n gives left n and right n+1, and a pay value m gives left m-1 and right m. Free starts
		// with the left option marked and the tip hidden, pay with the right marked and the tip
		// shown. Any other value leaves the ids from the previous call.
		switch(initHelpType)
		{
			case GameHelpType.RunHelperFree:
			case GameHelpType.PowerHelperFree:
				leftHelpId = this.levelGift;
				rightHelpId = this.levelGift + 1;
				LeftSelected.SetActive(true);
				RightSelected.SetActive(false);
				TipText.gameObject.SetActive(false);
				PayBtText.text = "立即使用";
				break;

			case GameHelpType.RunHelperPay:
			case GameHelpType.PowerHelperPay:
				leftHelpId = this.levelGift - 1;
				rightHelpId = this.levelGift;
				LeftSelected.SetActive(false);
				RightSelected.SetActive(true);
				TipText.gameObject.SetActive(true);
				PayBtText.text = PayTipsData.Instance.GetBuyText(15);
				break;
		}
			
		// The tip text is filled even when the free case has hidden it, so a later switch to the
		// right option only has to show it.
		TipText.text = PayTipsData.Instance.GetTipText(15);

		// Title and the first description are keyed by the raw gift value; the button handlers
		// later replace the description with the per-id one.
		TitleText.text = GameHelpBoxData.Instance.GetTitle(levelGift);
		DescriptionText.text = GameHelpBoxData.Instance.GetDescription(levelGift);

		LeftIconSprite.SetSprite(GameHelpBoxData.Instance.GetLeftIcon(levelGift));
		RightIconSprite.SetSprite(GameHelpBoxData.Instance.GetRightIcon(levelGift));

		LeftTargetIconSprite.SetSprite(GameHelpBoxData.Instance.GetTargetIcon(leftHelpId));
		LeftTargetNameText.text = GameHelpBoxData.Instance.GetTargetDesc(leftHelpId);
		RightTargetIconSprite.SetSprite(GameHelpBoxData.Instance.GetTargetIcon(rightHelpId));
		RightTargetNameText.text = GameHelpBoxData.Instance.GetTargetDesc(rightHelpId);

		// The gift preview always comes from the right (paid) row, the same row PayEventCallBack
		// grants from.
		GiftIconSprite.SetSprite(GameHelpBoxData.Instance.GetGiftIcon(rightHelpId));
		GiftCountText.text = "x" + GameHelpBoxData.Instance.GetGiftCount(rightHelpId);
	}

	public void Show()
	{
		// Runs before activation and the tween, so pay-version labels replace the ones InitData
		// set.
		PayVersionSetting();

		gameObject.SetActive(true);
		
		// Kills any running tween without completing it, so a hide slide still in flight cannot
		// fire HideCallBack and deactivate the box just after it reappears.
		transform.DOKill();
		// High quality pops the box from zero scale at the center with an elastic ease; otherwise
		// it keeps full scale and drops in from hidePos.
		if(QualitySetting.IsHighQuality)
		{
			transform.localScale = Vector3.zero;
			transform.localPosition = Vector3.zero;
			transform.DOScale(Vector3.one, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.localPosition = hidePos;
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.InOutBack);
		}
		
		// Saves the dialog that held back-key focus so Hide can hand it back.
		GameBackClickManage.Instance.PreType = GameBackClickManage.Instance.CurType;
		GameBackClickManage.Instance.CurType = GameDialogType.GameHelpBox;
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameHelpBox);
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.Dialog);
	}

	/// <summary>
	/// Unpausing and the layer and background changes happen at once; only deactivation waits for
	/// the slide-out to end in HideCallBack.
	/// </summary>
	public void Hide()
	{
		GameData.Instance.IsPause = false;

		transform.DOKill();
		transform.DOLocalMove(-hidePos, playTime).SetEase(Ease.InOutBack).OnComplete(HideCallBack);

		GameBackClickManage.Instance.CurType = GameBackClickManage.Instance.PreType;
		GameEventLayerController.Instance.SetEventLayer(GameEventLayer.UI);
		BlackBGController.Instance.HideBlackBG(GameDialogType.GameHelpBox);
	}

	#endregion

	#region Call Back

	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}

	private void PayEvent()
	{
		// Starts pay item 15 and logs the buy attempt right away, before the result is known;
		// every effect waits for PayEventCallBack.
		PayBuild.PayBuildPayManage.Instance.Pay(15, PayEventCallBack);
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.RunHelper_Buy, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
	}

	private void PayEventCallBack(string result)
	{
		// Only an exact "Success" result does anything; any other result leaves the dialog open
		// with the same selection.
		if(result.CompareTo("Success") == 0)
		{	
			if(selectedHelpType == GameHelpType.RunHelperPay)
			{				
				// 大腕助跑
				PlayerController.Instance.StartInvincible(10);
			}	
			else if(selectedHelpType == GameHelpType.PowerHelperPay)
			{
				// 能量助跑
				float addPowerNum = GameHelpBoxData.Instance.GetTargetCount(rightHelpId);
				// The power amount comes from the right (paid) row, and the tip shows it rounded,
				// e.g. 37.6 shows as 38.
				AudioManger.Instance.PlaySound(AudioManger.SoundName.RedBottle);
				GameData.Instance.AddPlayerPower(addPowerNum);
				TipPoolManager.Instance.ShowTextTip(TipType.AddPower, Mathf.RoundToInt(addPowerNum));
			}

			CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_RunHelper, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());

			// On success the gift from the right row is added, with the data's gift type cast
			// straight to PlayerData.ItemType, and the selected level's gift is then marked as
			// used.
			PlayerData.Instance.AddItemNum((PlayerData.ItemType)GameHelpBoxData.Instance.GetGiftType(rightHelpId), GameHelpBoxData.Instance.GetGiftCount(rightHelpId));
			PlayerData.Instance.SetLevelGiftState(PlayerData.Instance.GetSelectedLevel());
			Hide();			
		}
	}
		
	/// <summary>
	/// Does nothing unless the pay version is enabled. Then it sets the close button from the
	/// RunHelper config and always shows the tip, overriding InitData and the button handlers,
	/// which is why both handlers call it last.
	/// </summary>
	private void PayVersionSetting()
	{
		if(PlayerData.Instance.GetPayVersionEnable())
		{
			closeBtnGO.SetActive(PayJsonData.Instance.GetCloseBtEnable(PayJsonType.RunHelper));
			TipText.gameObject.SetActive(true);

			switch(selectedHelpType)
			{
				case GameHelpType.RunHelperFree:
				case GameHelpType.PowerHelperFree:
					PayJsonDataHelperMethod.SetHintText(PayJsonType.RunHelper, TipText);
					// The hint set just above is replaced at once by this fixed line for the free
					// options.
					TipText.text = "“明星大腕”强力技能助你飞奔";
					PayBtText.text = "立即使用";
					break;

				case GameHelpType.RunHelperPay:
				case GameHelpType.PowerHelperPay:
					PayJsonDataHelperMethod.SetHintText(PayJsonType.RunHelper, TipText);
					// The cost is parsed with the invariant culture, so a '.' decimal separator
					// reads the same under any device locale; a non-numeric string throws here.
					float curPayCost = float.Parse(PayTipsData.Instance.GetCost(PayItemType.RunHelper), System.Globalization.CultureInfo.InvariantCulture);
					PayBtText.text = PayJsonData.Instance.GetButtonText(PayJsonType.RunHelper, curPayCost);
					break;
			}
		}
	}
	#endregion

	#region Button CallBack

	private void LeftBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// Maps the starting type to the free member of its family: either run type gives
		// RunHelperFree, and anything else gives PowerHelperFree.
		if(initHelpType == GameHelpType.RunHelperFree || initHelpType == GameHelpType.RunHelperPay)
		{
			selectedHelpType = GameHelpType.RunHelperFree;
		}
		else
		{
			selectedHelpType = GameHelpType.PowerHelperFree;
		}

		LeftSelected.SetActive(true);
		RightSelected.SetActive(false);
		TipText.gameObject.SetActive(false);
		PayBtText.text = "立即使用";
		DescriptionText.text = GameHelpBoxData.Instance.GetDescription(leftHelpId);
		PayVersionSetting();
	}

	private void RightBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);

		// Same mapping as the left button, but to the paid member of the family.
		if(initHelpType == GameHelpType.RunHelperFree || initHelpType == GameHelpType.RunHelperPay)
		{
			selectedHelpType = GameHelpType.RunHelperPay;
		}
		else
		{
			selectedHelpType = GameHelpType.PowerHelperPay;
		}

		LeftSelected.SetActive(false);
		RightSelected.SetActive(true);
		TipText.gameObject.SetActive(true);
		PayBtText.text = PayTipsData.Instance.GetBuyText(15);
		DescriptionText.text = GameHelpBoxData.Instance.GetDescription(rightHelpId);
		PayVersionSetting();
	}

	private void CloseBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.RunHelper_Close, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
	}

	/// <summary>
	/// Does the same as CloseBtnOnClick, but is public.
	/// </summary>
	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.RunHelper_Close, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
	}

	private void SureBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		
		// The free cases hide first and apply their effect directly, while the paid cases only
		// start payment; PayEventCallBack hides the box only on success.
		switch(selectedHelpType)
		{
			// 大腕助跑
			case GameHelpType.RunHelperFree:
				Hide();
				// Clears invincibility and its particle before starting a 10-second speed-up whose
				// amount comes from the left row.
				GameData.Instance.isInvincible = false;

				PlayerController.Instance.playerParticleManager.StopPlayerParticle(PlayerParticleType.Invincible);				
				PlayerController.Instance.StartSpeedUp(10f, GameHelpBoxData.Instance.GetTargetCount(leftHelpId));
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.RunHelper_Free, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
				break;

			case GameHelpType.PowerHelperFree:
				Hide();						

				float addPowerNum = GameHelpBoxData.Instance.GetTargetCount(leftHelpId);
				AudioManger.Instance.PlaySound(AudioManger.SoundName.RedBottle);
				GameData.Instance.AddPlayerPower(addPowerNum);
				TipPoolManager.Instance.ShowTextTip(TipType.AddPower, Mathf.RoundToInt(addPowerNum));
				CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.RunHelper_Free, "大腕助跑", selectedHelpType.ToString(), "选择模式", PlayerData.Instance.GetGameMode(), "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
				break;

			case GameHelpType.RunHelperPay:
			case GameHelpType.PowerHelperPay:
				PayEvent();
				break;
		}
	}
	#endregion
}
