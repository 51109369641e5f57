/*
 * Shows the coin and jewel counters and rolls each number toward its new value when PlayerData
 * reports a change. OnEnable fills the texts and subscribes to PlayerData's change events, and
 * OnDisable unsubscribes, so the handlers are attached only while the box is active. Both add
 * buttons open GameShopBox.
 */
using UnityEngine;
using DG.Tweening;

public class GameMoneyBox : MonoBehaviour 
{
	#region Variable

	public static GameMoneyBox Instance;

	public EasyFontTextMesh CoinCountText;
	public EasyFontTextMesh JewelCountText;

	/// <summary>
	/// Values being tweened; each tween update writes the current value to its text.
	/// </summary>
	[HideInInspector]
	public int coinCount; 
	[HideInInspector]
	public int jewelCount;

	private float playTime = 0.4f;

	#endregion

	#region Public Function

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		gameObject.SetActive(true);

		// Starts 120 units above and slides down, with an elastic ease only at high quality.
		transform.localPosition = new Vector3(0, 120, 0);

		if(QualitySetting.IsHighQuality)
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

	#endregion

	#region Button CallBack

	private void AddGoldenOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		GameShopBox.Instance.Show();
	}

	private void AddJewelOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		GameShopBox.Instance.Show();
	}

	#endregion

	#region Event

	void OnEnable()
	{
		CoinCountText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		JewelCountText.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();

		PlayerData.Instance.CoinChangeEvent += ChangeGolden;
		PlayerData.Instance.JewelChangeEvent += ChangeJewel;
	}

	void OnDisable()
	{
		PlayerData.Instance.CoinChangeEvent -= ChangeGolden;
		PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
	}

	private void ChangeGolden(int coin)
	{
		// Starts from the number now on screen, so a change that arrives mid-roll continues from
		// the shown value; the text must hold a plain integer or int.Parse throws.
		coinCount = int.Parse(CoinCountText.text);

		// Killing by id keeps one tween per counter. For example, with 100 shown and an event of
		// 250, the text counts up to 250 over one second.
		DOTween.Kill("ChangeCoinId");
		DOTween.To(
			()=>coinCount
			, x=>coinCount = x
			, coin
			, 1
			).OnUpdate(ChangeGoldenAnim).SetId("ChangeCoinId");
	}

	private void ChangeGoldenAnim()
	{
		CoinCountText.text = coinCount.ToString();
	}

	private void ChangeJewel(int jewel)
	{
		// Same scheme as the coin counter, with its own tween id so the two rolls never cancel
		// each other.
		jewelCount = int.Parse(JewelCountText.text);

		DOTween.Kill("ChangeJewelId");
		DOTween.To(
			()=>jewelCount
			, x=>jewelCount = x
			, jewel
			, 1
			).OnUpdate(ChangeJewelAnim).SetId("ChangeJewelId");
	}

	private void ChangeJewelAnim()
	{
		JewelCountText.text = jewelCount.ToString();
	}
	#endregion
}
