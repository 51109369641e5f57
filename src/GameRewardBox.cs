/*
 * Shows the reward dialog with four reward slots. InitData copies type, icon and count from the
 * first four entries into children named RewardItem0 to RewardItem3. Show switches to the
 * SecondDialog layer, shows the black background, slides the box up from local y = -180 and plays
 * each slot's selected particle. Hide returns back-key tracking to the score box and the layer to
 * Dialog. Back and SureBtnOnClick both play a sound, hide the box and re-enable the Android back
 * key.
 */
using DG.Tweening;
using UnityEngine;

public class GameRewardBox : MonoBehaviour
{
	[HideInInspector]
	public static GameRewardBox Instance;

	public Transform RewardContainer;

	private float playTime = 0.4f;

	public void Init()
	{
		Instance = this;
	}

	public void InitData(GameRewardItemData[] rewardDataArr)
	{
		GameRewardItemData gameRewardItemData;
		// The array needs at least four entries, or it throws IndexOutOfRangeException; later
		// entries are ignored. The type is set before the icon because SetRewardIcon scales by
		// type.
		for (int i = 0; i < 4; i++)
		{
			gameRewardItemData = this.RewardContainer.FindChild("RewardItem" + i).GetComponent<GameRewardItemData>();
			gameRewardItemData.SetItemType(rewardDataArr[i].GetItemType());
			gameRewardItemData.SetRewardIcon(rewardDataArr[i].GetRewardIcon());
			gameRewardItemData.SetCountText(rewardDataArr[i].GetRewardCount());
		}
	}

	public void Back()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlayType.PlayBuildIn);
		this.Hide();
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
	}

	public void Hide()
	{
		GameBackClickManage.Instance.CurType = GameDialogType.GameScoreBox;
		GameBackClickManage.Instance.PreType = GameDialogType.Game;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.Dialog);
		BlackBGController.Instance.HideBlackBG(GameDialogType.GameRewardBox, 0f);
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, AudioManger.PlayType.PlayBuildIn);
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;
		GameBackClickManage.Instance.CurType = GameDialogType.GameRewardBox;
		GameBackClickManage.Instance.PreType = GameDialogType.GameScoreBox;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.SecondDialog);
		BlackBGController.Instance.ShowBlackBG(GameDialogType.GameRewardBox, 0f);
		this.transform.localPosition = new Vector3(0f, -180f, 0f);
		base.gameObject.SetActive(true);
		this.transform.DOLocalMove(Vector3.zero, this.playTime, false).SetEase(Ease.InOutBack);
		for (int i = 0; i < 4; i++)
		{
			this.RewardContainer.FindChild("RewardItem" + i).GetComponent<GameRewardItemData>().ShowSelectedParticle();
		}
	}

	private void SureBtnOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlayType.PlayBuildIn);
		this.Hide();
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
	}
}
