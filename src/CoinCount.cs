using UnityEngine;

public class CoinCount : MonoBehaviour
{
    /// <summary>
    /// 金币数+XN字符(方便控制字符的隐藏和显示)
    /// </summary>
    public tk2dTextMesh coinMultiText;
    private tk2dTextMesh CoinCountText;
    private GameData gameData;
    
	void OnEnable ()
    {
        // These handlers are added every time the object is enabled, and removed in OnDisable.
        gameData = MonoSingletonBase<GameData>.Instance;
        gameData.CollectCoinEvent += CoinCountChange;//收集金币的时候出发的事件
        gameData.CoinMultipleEvent += CoinMultiChange;//金币倍数改变时触发的事件
        CoinCountText = GetComponent<tk2dTextMesh>();
    }

    // The same GameData as in OnEnable, which may already be gone when the scene closes.
    void OnDisable ()
    {
        gameData.CollectCoinEvent -= CoinCountChange;
        gameData.CoinMultipleEvent -= CoinMultiChange;
    }
	/// <summary>
    /// 改变金币的数量
	/// </summary>
	/// <param name="coinNum"></param>
    void CoinCountChange(float coinNum)
    {
        // Fractional counts are truncated, so 12.9 shows "12".
        CoinCountText.text = ((int)coinNum).ToString();
    }

    void CoinMultiChange(float coinMulti)
    {
        // The multiplier is truncated before the test, so 1.5 hides the label like 1 does, while 2
        // shows "X2".
        if ((int)coinMulti == 1)
        {
            coinMultiText.gameObject.SetActive(false);
        }
        else
        {
            coinMultiText.gameObject.SetActive(true);
            coinMultiText.text = "X"+coinMulti;
        }
    }
}
