/*
 * Runs the conversion centre box. Init builds one row per recipe from a prefab and fills it, and
 * each Show refills the rows and the skill box before sliding in from above. TotalConverNum
 * reports how many conversions the player could make right now. Hiding through Back or the close
 * button also asks the main interface to refresh its conversion count.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using DG.Tweening;

public class ConversionCenterControl : UIBoxBase
{
	[HideInInspector]
	public static ConversionCenterControl Instance;
	
	public Transform ConversionItemContainer;
	UnityEngine.Object ConversionItemObj;
    Transform ConversionItemTran;
	
	[HideInInspector]
	public Color HintTextTempColor = new Color(1f, 1f, 1f, 0f);
	
	Vector3 FirstItemPos = new Vector3(0, 155, 0);
	float ItemHight = 120f;
	
	int ConversionCount = 5;
	
	public GamePlayerSkillBox playerSkillBox;
	
	int totalConverNum = 0;
	/// <summary>
	/// Recomputed on every read. For each of the five recipes, the owned material is divided by the
	/// required count with integer division, so 7 owned at 3 each adds 2.
	/// </summary>
	public int TotalConverNum
	{
		get 
		{
			totalConverNum = 0;
			for(int i = 1;i <= ConversionCount;i++)
			{
				totalConverNum += PlayerData.Instance.GetItemNum(ConversionCenterData.Instance.GetItemType(i)) 
						/ ConversionCenterData.Instance.GetMaterialCount(i);
			}
			return totalConverNum;
		}
	}
	
	float playTime = 0.4f;
	
	Vector3 hidePos = new Vector3(0, 1000, 0);
	
	public override void Init()
	{
		Instance = this;
		totalConverNum = 0;
		InitConversionCenter();
		InitData();
		playerSkillBox.Init();
	}
	
	public override void Show()
	{
		// Starts from the offset above, so the elastic slide always begins at the same place.
		transform.localPosition = hidePos;
		InitData();
		playerSkillBox.Init();
        this.gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.ConversionCenterBox, 0f, 0.5f);
        DOTween.Kill(transform, false);
        transform.DOLocalMove(Vector3.zero, playTime, false).SetEase(Ease.OutElastic);
	}
	
	public override void Hide()
	{
		UIBlackBGController.Instance.HideBlackBG(UIBoxType.ConversionCenterBox, 0f);
		UIController.Instance.Hide(UIBoxType.ConversionCenterBox);
		MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.UI);
		
		transform.DOLocalMove(-hidePos, playTime, false).SetEase(Ease.OutBack).OnComplete(HideCall);
	}

    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
        Hide();
        MainInterfaceControl.Instance.ShowTotalConverCount();
    }
	
	void HideCall()
	{
		this.gameObject.SetActive(false);
	}
	
	void InitData()
	{
		for(int i = 1;i <= ConversionCount;i++)
		{
			string itemType = ConversionCenterData.Instance.GetItemType(i);
			// Rows are found by name, so InitConversionCenter must have created and named them
			// first, as Init does.
			ConversionItemContainer.FindChild(itemType).GetComponent<ConversionItem>().InitItem(i);
		}
	}
	
	void InitConversionCenter()
	{
		if(ConversionItemObj == null)
		{
			ConversionItemObj = Resources.Load("UIScene/ConversionItem");
		}

        for (int i = 1; i <= ConversionCount; i++)
        {
            ConversionItemTran = ((GameObject)(Object.Instantiate(ConversionItemObj))).transform;
	        ConversionItemTran.name = ConversionCenterData.Instance.GetItemType(i);
            ConversionItemTran.parent = ConversionItemContainer;
	        // Rows stack downward 120 apart from y 155: 155, 35, -85, -205, -325.
	        ConversionItemTran.localPosition = new Vector3(0f, FirstItemPos.y - ItemHight * (i - 1), 0f);
		}
	}
	
	void CloseCenterOnClick()
	{
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		Hide();
        MainInterfaceControl.Instance.ShowTotalConverCount();
	}
}
