using UnityEngine;
using DG.Tweening;

/// <summary>
/// The level's goal banner: MissionState gives it the goal's icon and short text at the start of a
/// level run; it drops in from the top, stays a moment and goes back up.
/// </summary>
public class ShowMission : MonoBehaviour
{
	public static ShowMission Instance;

	public tk2dSprite MissionIcon;
	public EasyFontTextMesh MissionText;

	private float playTime = 0.4f;
	private float stayTime = 2.5f;
	private Vector3 showPos = new Vector3(0, 200, 0);
	private Vector3 hidePos = new Vector3(0, 1000, 0);

	/// <summary>
	/// Endless mode never sets a goal, so the banner stays hidden there.
	/// </summary>
	public void Init()
	{
		Instance = this;
		transform.localPosition = hidePos;
		gameObject.SetActive(false);
	}

	public void SetMissionIcon(string iconName)
	{
		MissionIcon.SetSprite(iconName);
	}

	/// <summary>
	/// MissionState sets the icon first and the text last, so the text shows the banner.
	/// </summary>
	public void SetMissionText(string text)
	{
		MissionText.text = text;
		Show();
	}

	private void Show()
	{
		gameObject.SetActive(true);
		transform.DOKill();
		transform.localPosition = hidePos;
		transform.DOLocalMove(showPos, playTime).SetEase(Ease.OutBack);
		CancelInvoke("Hide");
		Invoke("Hide", playTime + stayTime);
	}

	private void Hide()
	{
		transform.DOKill();
		transform.DOLocalMove(hidePos, playTime).SetEase(Ease.InBack).OnComplete(HideCallBack);
	}

	private void HideCallBack()
	{
		gameObject.SetActive(false);
	}
}
