/*
 * Runs the resume countdown. Show centres the box, switches to the Dialog event layer, disables
 * the Android back key and starts a coroutine. The coroutine shows 3, 2, 1, then restores the back
 * key and UI layer and clears the pause flag on either the space or normal game data.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class GameResumeBox : MonoBehaviour
{
	public static GameResumeBox Instance;

	public tk2dSprite NumberText;

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		this.transform.localPosition = Vector3.zero;
		base.gameObject.SetActive(true);
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.Dialog);
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;
		// Started by name as a string. The whole countdown takes 0.2 + 3 × 0.8 = 2.6 s.
		base.StartCoroutine("StartNumberEffect");
	}

	private IEnumerator StartNumberEffect()
	{
		yield return new WaitForSeconds(0.2f);
		this.NumberText.gameObject.SetActive(true);
		int number = 3;
		while (number > 0)
		{
			this.NumberText.SetSprite(number.ToString());
			this.NumberText.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			// From() swaps the tween's ends, so each digit grows from 1 to the 1.6 just assigned
			// over 0.2 s.
			this.NumberText.transform.DOScale(Vector3.one, 0.2f).From();
			yield return new WaitForSeconds(0.2f);
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown, AudioManger.PlayType.PlayBuildIn);
			yield return new WaitForSeconds(0.6f);
			number--;
		}
		this.NumberText.gameObject.SetActive(false);
		GameBackClickManage.Instance.AndroidBackKeyEnable = true;
		MonoSingletonBase<GameEventLayerController>.Instance.SetEventLayer(GameEventLayer.UI);
		if (MonoSingletonBase<GameData>.Instance.isSpaceGame)
		{
			MonoSingletonBase<SpaceGameData>.Instance.IsPause = false;
		}
		else
		{
			MonoSingletonBase<GameData>.Instance.IsPause = false;
		}
	}
}
