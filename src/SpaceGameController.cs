/*
 * Drives entering and leaving the space mini-game. Entering pauses the main game, plays a particle
 * and, after 0.2 s, starts space music, shows the space objects and initialises the space data,
 * level builder and player in that order. Leaving waits for the player's departure and for the
 * space pause to clear. Only then does it tear the level down and hand control back to the main
 * game.
 */
using UnityEngine;
using System.Collections;

public class SpaceGameController : MonoBehaviour
{
	private static SpaceGameController _instance;

	/// <summary>
	/// 太空游戏对象
	/// </summary>
	public GameObject SpaceGameObj;

	/// <summary>
	/// SpaceGameController 单例
	/// </summary>
	public static SpaceGameController Instance
	{
		// Same find-or-create singleton lookup as the level builder.
		get
		{
			if (_instance == null)
			{
				GameObject go = GameObject.Find("(Singleton)" + typeof(SpaceGameController).ToString());
				if (go == null)
				{
					go = new GameObject();
					go.name = "(Singleton)" + typeof(SpaceGameController).ToString();
					_instance = go.AddComponent<SpaceGameController>();
				}
				else
				{
					_instance = go.GetComponent<SpaceGameController>();
				}
			}
			return _instance;
		}
	}

	public void Start()
	{
		Init ();

	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		SpacePlayerController.Instance.Init ();
	}


	/// <summary>
	/// 进入太空
	/// </summary>
	/// <param name="spaceItemGroupId">Space item group identifier.</param>
	public void EnterSpace(int spaceItemGroupId)
	{
		// The main game stays paused until WaitForEndGame clears it.
		GameData.Instance.IsPause = true;
		StartCoroutine (DelayEnterSpace (spaceItemGroupId));
	}

	IEnumerator DelayEnterSpace(int spaceItemGroupId)
	{
		PlayerController.Instance.PlayJLKJParticle ();
		yield return new WaitForSeconds(0.2f);
		StartGame (spaceItemGroupId);
	}

	/// <summary>
	/// 开始太空游戏
	/// </summary>
	/// <param name="spaceItemGroupId">Space item group identifier.</param>
	public void StartGame(int spaceItemGroupId)
	{
		AudioManger.Instance.PlayMusic (AudioManger.MusicName.SpaceWorldBackground);

		GameData.Instance.isSpaceGame = true;

		PlayerUI.Instance.HidePanel();

		SpaceGameObj.SetActive (true);
		//只有进入太空之后才播放太空背景粒子
		SpaceGameData.Instance.PlayBackgroundPS ();
		// Resets speeds and the pause flag before the level builder and player start using them.
		SpaceGameData.Instance.Init ();
		SpaceCreateItemGroupManager.Instance.Init (spaceItemGroupId);
		SpacePlayerController.Instance.StartGame ();
	}

	/// <summary>
	/// 离开太空
	/// </summary>
	public void LeaveGame()
	{
		SpacePlayerController.Instance.LeaveGame ();

		// Started by name, so StopCoroutine with the same string can cancel it.
		StartCoroutine ("WaitForEndGame");
	}

	IEnumerator WaitForEndGame ()
	{
		//等待玩家带法国回地球结束
		SpacePlayerController.Instance.StartDeparture ();  

		while (SpacePlayerController.Instance.isDeparturing) {
			yield return 0;
		}

		// Teardown is held back until the space pause is lifted.
		while (SpaceGameData.Instance.IsPause) {
			yield return 0;
		}
		AudioManger.Instance.PlayMusic (AudioManger.MusicName.GameBackground);

		GameData.Instance.isSpaceGame = false;

		SpaceCreateItemGroupManager.Instance.RemoveAll();

		SpacePlayerController.Instance.StopFeiXingParticle ();
	
		PlayerUI.Instance.ShowPanel();

		SpaceGameObj.SetActive (false);

		GameData.Instance.IsPause = false;

		PlayerController.Instance.PlayJLKJParticle ();

		// Cloud speed goes back to its maximum for the next visit.
		SpaceGameData.Instance.cloudSpeed = SpaceGameData.Instance.maxCloudSpeed; 

		SpaceGameData.Instance.BeiJingPs.Stop ();
	}
}
