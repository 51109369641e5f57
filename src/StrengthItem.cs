/*
 * One strength purchase tile. InitItem stores and shows the amount and coin price, and a buy tap
 * either pays at once or opens a coin gift box first.
 */
using UnityEngine;

public class StrengthItem : MonoBehaviour
{

    public tk2dTextMesh tmStrengthAdd;
    public tk2dTextMesh tmCost;

    private int cost, addStrength;

    public void InitItem(int addStrength,int cost)
    {
        this.addStrength = addStrength;
        this.cost = cost;
        tmStrengthAdd.text = "X"+addStrength;
        tmCost.text = cost.ToString();
    }

    //购买能量
    public void BuyStrengthByCoin()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine, 101);
        // Coins equal to the cost are enough. When short, the gift box opens with GiftBoxCallBack,
        // which applies the purchase when called.
        if (PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin) < cost)
        {
            GiftBox.Instance.Show(GiftType.CoinGift, GiftBoxCallBack);
        }
        else
        {
            SetPlayerData();
        }
    }

    void SetPlayerData()
    {
        PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, cost);
        PlayerData.Instance.AddItemNum(PlayerData.ItemType.Strength, addStrength);
    }

    void GiftBoxCallBack()
    {
        SetPlayerData();
    }
}
