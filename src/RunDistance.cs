/*
 * In WuJin mode, shows a distance banner and raises the run speed each time the run passes the
 * next milestone. The milestones are 500, 1000 and 2000, then (TargetIndex - 1) times 2000, so
 * index 3 gives 4000 and index 4 gives 6000.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class RunDistance : MonoBehaviour
{
	Transform DistanceTextTran;

	private int TargetIndex = 0;
	private int[] DistanceArray = new int[]{ 500, 1000, 2000 };

	private void OnEnable()
	{
		// Outside WuJin mode nothing subscribes, so the banner and the speed-ups stay off.
		if (PlayerData.Instance.GetGameMode ().CompareTo ("WuJin") != 0)
			return;
		GameData.Instance.RunDistanceEvent += RunDistanceChange;
		DistanceTextTran = transform;
		
		TargetIndex = 0;
	}

	private int GetTargetDistance()
	{
		if (TargetIndex < 3) {
			return DistanceArray[TargetIndex];
		}
		return (TargetIndex - 1) * 2000;
	}

	private void RunDistanceChange(float runDistance)
	{
		if (runDistance >= GetTargetDistance ()) {
			// StartCoroutine runs ShowRunDistance up to its first yield at once, so the banner
			// shows the milestone just reached before TargetIndex moves on.
			StartCoroutine("ShowRunDistance");
			TargetIndex ++;

			AddRunSpeed();
		}
	}

	private IEnumerator ShowRunDistance()
	{
		DistanceTextTran.GetComponent<EasyFontTextMesh>().text = GetTargetDistance() + "m";
        // Drops the banner to y 200, holds it for 2.5 seconds, then lifts it to y 500.
        DistanceTextTran.DOLocalMove (new Vector3 (0, 200, 0), 1.5f, false).SetEase (Ease.OutBounce);
        yield return new WaitForSeconds (2.5f);
        DistanceTextTran.DOLocalMove (new Vector3 (0, 500, 0), 1.5f, false).SetEase (Ease.OutBounce);
	}

	private void AddRunSpeed()
	{
		// Adds 2 to both the current and the base speed, only while the current speed is below
		// maxRunSpeed.
		if (GameData.Instance.IsWuJingMode && GameData.Instance.runSpeed < GameData.Instance.maxRunSpeed) {
			GameData.Instance.runSpeed += 2f;
			GameData.Instance.origRunSpeed += 2f;
		}
	}
}
