/*
 * Runs the redeem-code dialog: it slides in from 1000 units above, reads the typed text,
 * normalises it and checks it. On success it builds reward tiles, credits the player's items and
 * records the code in the player data. A failed check fades in an error hint, which starts fading
 * out again 0.8 seconds later. Success also raises a second black background, sets the ThirdDialog
 * layer and turns off the Android back key; GetAwardOnClick undoes all three, so the two must stay
 * paired. InitRewardData fills itemTypeList and itemCountList, and SureBtOnClick reads them right
 * after.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

//兑换码兑换界面控制
public class KeyConversionControl : UIBoxBase
{
    [HideInInspector]
    public static KeyConversionControl Instance;

    //兑换码输入框
    public tk2dUITextInput KeyConversion;
    //兑换码提示
    public Transform KeyInput;
    public Transform DisableKeyHint;
    //兑换码奖励
    public GameObject ShowReward;
    public Transform RewardListTran;
    //奖励单元预设
    Object AwardItemObj;


    /// <summary>
    /// Duration in seconds of both the slide-in and the slide-out tween.
    /// </summary>
    float playTime = 0.3f;
    /// <summary>
    /// Off-screen spot; Show snaps here before sliding to the origin, and Hide slides back here.
    /// </summary>
    Vector3 hidePos = new Vector3(0, 1000, 0);

    /// <summary>
    /// Filled in step with itemCountList, so index i in both lists describes the same reward.
    /// </summary>
    List<PlayerData.ItemType> itemTypeList;
    List<int> itemCountList;
    /// <summary>
    /// X of the first tile, chosen to centre the row with 120 units between tiles: one tile sits at
    /// 0, two at -60 and 60, three at -120, 0 and 120.
    /// </summary>
    float firstItemPosX;
    /// <summary>
    /// 子类实现初始化方法
    /// </summary>
    public override void Init()
    {
        Instance = this;
    }

    //初始化兑换码的奖励数据
    void InitRewardData()
    {
        //如果奖励列表自身为null，加载预设
        if (AwardItemObj == null)
        {
            // Loaded once and kept in the field, so later codes reuse the same prefab.
            AwardItemObj = Resources.Load("UIScene/AwardItem");
        }
        itemTypeList = new List<PlayerData.ItemType>();
        itemCountList = new List<int>();
        //获取当前奖励数据书
        int awardCount = ExchangeCodeRewardData.Instance.GetDataRow();
        switch (awardCount)
        {
            case 1:

                firstItemPosX = 0;
                break;
            case 2:

                firstItemPosX = -60;
                break;
            case 3:

                firstItemPosX = -120;
                break;
        }
        // The rewards of an earlier code go first.
        foreach (Transform oldItem in RewardListTran)
        {
            Destroy(oldItem.gameObject);
        }
        //根据预设兑换码的奖励数据创建每一个金币单元
        for (int i = 1; i <= awardCount; i++)
        {
            //创建
            GameObject awardItemGo=(Object.Instantiate(AwardItemObj) as GameObject);
            awardItemGo.transform.parent = RewardListTran;
            // Assigning parent keeps the world scale, so localScale is reset to one afterwards.
            awardItemGo.transform.localScale = Vector3.one;
            awardItemGo.transform.localPosition = new Vector3((i - 1) * 120 + firstItemPosX, 0, 0);

            int rewardId = ExchangeCodeRewardData.Instance.GetRewardId(i);
            int rewardCount = ExchangeCodeRewardData.Instance.GetRewardCount(i);
            // The reward id links each row to RewardData, which supplies both the icon and the
            // item type.
            string rewardIconName = RewardData.Instance.GetIconName(rewardId);
            PlayerData.ItemType itemType = RewardData.Instance.GetItemType(rewardId);

            AwardItem awardItem = awardItemGo.GetComponent<AwardItem>();
            awardItem.SetItemType(itemType);
            awardItem.SetIconSprite(rewardIconName);
            awardItem.SetRewardCount(rewardCount);
            awardItem.ShowParticleEffect();

            itemTypeList.Add(itemType);
            itemCountList.Add(rewardCount);
        }
    }

    /// <summary>
    /// 进入
    /// </summary>
    public override void Show()
    {
        // Starts off-screen so every opening slides from the same place.
        transform.localPosition = hidePos;

        // Clears both the shown label and the stored text, so the previous code is neither
        // displayed nor submitted.
        KeyConversion.inputLabel2.text = string.Empty;
        KeyConversion.Text = string.Empty;
        gameObject.SetActive(true);
        UIBlackBGController.Instance.ShowBlackBG(UIBoxType.KeyConversionBox);
        ShowReward.SetActive(false);

        // Kills any slide still running on the transform, such as an unfinished Hide, before
        // starting the new one.
        DOTween.Kill(transform);
        transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Hide()
    {

        UIBlackBGController.Instance.HideBlackBG(UIBoxType.KeyConversionBox);

        UIController.Instance.Hide(UIBoxType.KeyConversionBox);

        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.Dialog);
        DOTween.Kill(transform);
        transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack);
    }

    /// <summary>
    /// 返回
    /// </summary>
    public override void Back()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.Effect);


        Hide();
    }








    void ShowDisableKeyHint()
    {
        DisableKeyHint.gameObject.SetActive(true);
        DisableKeyHint.GetComponent<EasyFontTextMesh>().text = "兑换码无效或已被使用";
        // Every colour starts at alpha 0, and the three tweens below raise alpha to 1 over 0.3
        // seconds; RGB stays fixed, so only opacity changes.
        DisableKeyHint.GetComponent<EasyFontTextMesh>().FontColorTop = new Color(1f, 1f, 1f, 0);
        DisableKeyHint.GetComponent<EasyFontTextMesh>().FontColorBottom = new Color(1f, 1f, 1f, 0);
        DisableKeyHint.GetComponent<EasyFontTextMesh>().OutlineColor = new Color(163f / 255, 52f / 255, 3f / 255, 0);
        var tweenTarget = DisableKeyHint.GetComponent<EasyFontTextMesh>();
        DOTween.Kill(tweenTarget);
        DOTween.To(() => tweenTarget.FontColorTop, x => tweenTarget.FontColorTop = x, new Color(1f, 1f, 1f, 1), 0.3f);
        DOTween.To(() => tweenTarget.FontColorBottom, x => tweenTarget.FontColorBottom = x, new Color(1f, 1f, 1f, 1), 0.3f);
        DOTween.To(() => tweenTarget.OutlineColor, x => tweenTarget.OutlineColor = x, new Color(163f / 255, 52f / 255, 3f / 255, 1), 0.3f);
    }

    void HideDisableKeyHint()
    {
        var tweenTarget = DisableKeyHint.GetComponent<EasyFontTextMesh>();
        DOTween.Kill(tweenTarget);
        // Reverse of the fade-in: alpha returns to 0 over 0.3 seconds while the object stays
        // active.
        DOTween.To(() => tweenTarget.FontColorTop, x => tweenTarget.FontColorTop = x, new Color(1f, 1f, 1f, 0), 0.3f);
        DOTween.To(() => tweenTarget.FontColorBottom, x => tweenTarget.FontColorBottom = x, new Color(1f, 1f, 1f, 0), 0.3f);
        DOTween.To(() => tweenTarget.OutlineColor, x => tweenTarget.OutlineColor = x, new Color(163f / 255, 52f / 255, 3f / 255, 0), 0.3f);
    }
    void HideCall()
    {
        DisableKeyHint.gameObject.SetActive(false);
    }

    IEnumerator HideDisableKeyHintIE()
    {
        // Keeps the error visible for 0.8 seconds before the 0.3-second fade-out begins.
        yield return new WaitForSeconds(0.8f);
        HideDisableKeyHint();
    }

    void CloseKeyConversionBoxOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick, AudioManger.PlaySoundType.Effect);

        Hide();
    }

    void SureBtOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, AudioManger.PlaySoundType.Effect);
        string exchangeCode = KeyConversion.Text;

        //去掉连接符
        exchangeCode = exchangeCode.Replace("-", string.Empty);
        exchangeCode = exchangeCode.Replace(" ", string.Empty);
        exchangeCode = exchangeCode.ToLower();


        //检验兑换码是否合法：

        //兑换码字符是否在规定的字符集内
        for (int i = 0; i < exchangeCode.Length; i++)
        {
            // Any character outside a-z and 0-9 rejects the code at once, before the length and
            // code checks run.
            if (CheckInputWordIsOK(exchangeCode[i]) == false)
            {
                ShowDisableKeyHint();
                ShowReward.SetActive(false);
                StartCoroutine(HideDisableKeyHintIE());
                return;
            }
        }


        //规定长度，检验码
        bool isExchangeCodeOk = false;
        // With these defaults, every length other than 14, empty input included, fails, because
        // isExchangeCodeOk stays false.
        bool isGetType = true;
        if (exchangeCode.Length == 14)
        {
            isExchangeCodeOk = ExchangeCodeTool.CheckExchangeCode(exchangeCode);
            // A true result here rejects the code even when CheckExchangeCode passes.
            isGetType = ExchangeCodeTool.CheckPlayerHasGetOneTypeCode(exchangeCode);
        }

        if (isExchangeCodeOk == false || isGetType == true)
        {
            ShowDisableKeyHint();
            ShowReward.SetActive(false);
            StartCoroutine(HideDisableKeyHintIE());
        }
        else
        {
            HideDisableKeyHint();
            ShowReward.SetActive(true);

            //初始化奖励数据
            InitRewardData();

            //开遮罩
            PublicSceneObject.IsReceiveAndroidBackKeyEvent = false;
            UIBlackBGController.Instance.ShowBlackBG(UIBoxType.KeyConversionReward);
            MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.ThirdDialog);


            //获得兑换的金币
            for (int i = 0; i < itemTypeList.Count; i++)
            {
                PlayerData.Instance.AddItemNum(itemTypeList[i], itemCountList[i]);
            }

            //保存兑换码
            PlayerData.Instance.AddExchangeCode(exchangeCode);
            PlayerData.Instance.SaveData();
            //发送收集
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.KeyConversion, "选择关卡", "Level_" + PlayerData.Instance.GetSelectedLevel());
        }



    }




    void GetAwardOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, AudioManger.PlaySoundType.Effect);

        ShowReward.SetActive(false);
        // Restores what the success branch of SureBtOnClick changed: the back key, the reward
        // black background and the event layer, here set to SecondDialog.
        PublicSceneObject.IsReceiveAndroidBackKeyEvent = true;
        UIBlackBGController.Instance.HideBlackBG(UIBoxType.KeyConversionReward);
        MonoSingletonBase<UIEventLayerController>.Instance.SetEventLayer(UIEventLayer.SecondDialog);
    }











    bool CheckInputWordIsOK(char word)
    {
        // Only lowercase ASCII letters and digits pass; the caller has already lowercased the
        // input, so uppercase typing is accepted.
        if (word >= 'a' && word <= 'z')
            return true;
        if (word >= '0' && word <= '9')
            return true;

        return false;
    }
}
