/*
 * Copies each score event into its text mesh. In WuJin mode, it also shows a record icon once the
 * run reaches the stored highest score.
 */
using UnityEngine;
using DG.Tweening;

public class ScoreCount : MonoBehaviour {

	tk2dTextMesh creditsCountText;

	public GameObject MaxScoreIcon;

	void OnEnable()
	{
		GameData.Instance.ScoreCountEvent += ScoreCountChange;

		creditsCountText = GetComponent<tk2dTextMesh>();
	}
	
	//积分是改变
	private void ScoreCountChange(float scoreNum)
	{
		// Truncates the score, so 99.8 shows as 99.
		creditsCountText.text = ((int)scoreNum).ToString ();

		if (PlayerData.Instance.GetGameMode ().CompareTo ("WuJin") != 0)
			return;

		if (scoreNum >= GameData.Instance.WuJinHighestScore) {
			ShowMaxScoreIcon();
		}
	}

	private void ShowMaxScoreIcon()
	{
		// The icon shows once while it stays active, and never when there is no previous record,
		// meaning the highest score is 0.
		if (MaxScoreIcon.activeSelf || GameData.Instance.WuJinHighestScore == 0)
			return;

		MaxScoreIcon.SetActive (true);

		// From() animates the icon from 300 units below and five times its scale into its resting
		// position and scale.
		MaxScoreIcon.transform.DOLocalMove (MaxScoreIcon.transform.localPosition + new Vector3 (0, -300, 0), 1f, false).From ().SetEase(Ease.OutBounce);
        MaxScoreIcon.transform.DOScale(new Vector3(5, 5, 5), 1f).From().SetEase(Ease.OutBounce);
	}
}
