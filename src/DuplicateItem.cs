/*
 * One level node on the map. Init stores the level number and its strength cost, shows its stars
 * and hides the player icon. DuplicateBoxManage then toggles its lock look with SetLockData and
 * pops the player icon in or out with SetPlayerIcon. A click opens the level info box when
 * strength covers the cost, and otherwise offers strength.
 */
using UnityEngine;
using DG.Tweening;

public class DuplicateItem : MonoBehaviour
{
    public Transform starTran;
    public Transform playerIconTran;
    public tk2dSprite playerIconSprite;
    public ParticleSystem particleEffect;
    public EasyFontTextMesh levelText;

    public GameObject lightLoveSprite;
    public GameObject grayLoveSprite;
    public BoxCollider loveBtnBoxCollider;

    DuplicateBoxManage duplicateBox;
    int levelId;
    int useStrength;

    public void Init(DuplicateBoxManage duplicateBox, int levelId, int starCount)
    {
        this.duplicateBox = duplicateBox;
        this.levelId = levelId;
        useStrength = LevelData.Instance.GetUseStrength(levelId);
        levelText.text = "" + levelId;

        // The children are named Star0 to Star2. A starCount of 3 or more shows all three, and 0
        // or less shows none.
        for (int i = 0; i < 3; i++) {
            if (i < starCount) {
                starTran.FindChild("Star" + i).gameObject.SetActive(true);
            } else {
                starTran.FindChild("Star" + i).gameObject.SetActive(false);
            }
        }
        // The icon starts at zero scale, so it stays invisible until SetPlayerIcon(true) grows it.
        playerIconTran.localScale = Vector3.zero;
    }

    public void SetLockData(bool lockFlag)
    {
        // A locked node also disables its button collider, so it cannot receive clicks.
        if(lockFlag){
            lightLoveSprite.SetActive(false);
            grayLoveSprite.SetActive(true);
            loveBtnBoxCollider.enabled = false;
        }else{
            lightLoveSprite.SetActive(true);
            grayLoveSprite.SetActive(false);
            loveBtnBoxCollider.enabled = true;
        }
    }

    public void SetPlayerIconSprite(string iconName)
    {
        playerIconSprite.SetSprite(iconName);
    }

    public void SetPlayerIcon(bool flag)
    {
        // Any running scale tween is stopped without completing first, so a pending show and hide
        // never fight over the scale.
        DOTween.Kill(playerIconTran, false);
        if(flag){
            playerIconTran.localScale = Vector3.zero;
            playerIconTran.DOScale(Vector3.one,0.5f);
            particleEffect.gameObject.SetActive(true);
            particleEffect.Play();
        }else{
            playerIconTran.DOScale(Vector3.zero, 0.2f);
            particleEffect.Stop();
            particleEffect.gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        // Strength is read from PlayerData directly, not from the box's animated counter.
        int curStrengthCount = SingletonBase<PlayerData>.Instance.GetItemNum(PlayerData.ItemType.Strength);
        if (curStrengthCount < useStrength) {
            if(SingletonBase<PlayerData>.Instance.GetPayVersionEnable()){
                if (SingletonBase<PayJsonData>.Instance.GetIsActivedState(PayJsonType.PowerGift)) {
                    GiftBox.Instance.Show(GiftType.StrengthGift, null);
                } else {
                    UIController.Instance.Show(UIBoxType.StrengthBox);
                }
            }else{
                GiftBox.Instance.Show(GiftType.StrengthGift, null);
            }
        }else{
            LevelInfoBoxControl.Instance.Show(levelId);
        }
    }
}
