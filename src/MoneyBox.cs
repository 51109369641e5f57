/*
 * Shows the player's coin and jewel totals and counts them toward new values whenever PlayerData
 * raises its change events. OnEnable writes the current totals and subscribes, and OnDisable
 * unsubscribes. Each change starts a one-second tween from the number on screen to the new total.
 * Show slides the panel in from above, and both click handlers play a click and open the shop box.
 */
using UnityEngine;
using DG.Tweening;

public class MoneyBox : MonoBehaviour
{
	public EasyFontTextMesh CoinCountText;
	public EasyFontTextMesh JewelCountText;
	
	[HideInInspector]
	public int coinCount;
	
	[HideInInspector]
	public int jewelCount;

	private float playTime = 0.4f;
	
	public void Show()
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			transform.localPosition = Vector3.zero;
		}

		// Every call starts the slide 120 units above, whether or not the object was just
		// activated.
		transform.localPosition = new Vector3(0, 120, 0);

		if (QualitySetting.IsHighQuality)
		{
			transform.DOLocalMove(Vector3.zero, playTime).SetEase(Ease.OutElastic);
		}
		else
		{
			transform.DOLocalMove(Vector3.zero, playTime);
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	private void AddGoldenOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIController.Instance.Show(UIBoxType.ShopBox);
	}
	
	private void AddJewelOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		UIController.Instance.Show(UIBoxType.ShopBox);
	}
	
	void OnEnable()
	{
		CoinCountText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		JewelCountText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();
		
		PlayerData.Instance.CoinChangeEvent += ChangeCoin;
		PlayerData.Instance.JewelChangeEvent += ChangeJewel;
	}
	
	void OnDisable()
	{
		PlayerData.Instance.CoinChangeEvent -= ChangeCoin;
		PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
	}
	
	private void ChangeCoin(int coin)
	{
		// The count starts from the number currently shown, so a change that arrives mid-count
		// continues from there. For example, text 100 and a new total of 250 count from 100 to 250
		// over one second.
		coinCount = int.Parse(CoinCountText.text);
		// Killing the earlier tween by its id first keeps two counts from writing the same text.
		DOTween.Kill("ChangeCoinId", false);
		DOTween.To(() => coinCount, x => coinCount = x, coin, 1).OnUpdate(ChangeCoinAnim).SetId("ChangeCoinId");
	}
	
	private void ChangeCoinAnim()
	{
		CoinCountText.text = coinCount.ToString();
	}
	
	private void ChangeJewel(int jewel)
	{
		jewelCount = int.Parse(JewelCountText.text);
		DOTween.Kill("ChangeJewelId", false);
		DOTween.To(() => jewelCount, x => jewelCount = x, jewel, 1).OnUpdate(ChangeJewelAnim).SetId("ChangeJewelId");
	}
	
	private void ChangeJewelAnim()
	{
		JewelCountText.text = jewelCount.ToString();
	}
}
