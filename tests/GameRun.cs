using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene on a save folder of its own, as the host does, and drives it.
/// </summary>
public static class GameRun
{
	/// <summary>
	/// Prepare changes the save before the scene is built, as an earlier visit would have.
	/// </summary>
	public static string Start(string scene = "UIScene", string saveFolder = null, Action prepare = null)
	{
		// The last scene's objects save as they close, so they go before the folder changes.
		EngineLoop.Reset();
		saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saveFolder);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveFolder);
		Debug.Quiet = true;
		UIController.FirstIn = true;
		PlayerData.Instance.Refresh();
		if (prepare != null)
		{
			prepare();
		}
		GameScenes.Register();
		Application.LoadLevel(scene);
		EngineLoop.Run(2);
		return saveFolder;
	}

	/// <summary>
	/// A run of the level on a fresh save past the new player's run, and past what prepare changes.
	/// </summary>
	public static void StartRun(int level = 1, Action prepare = null)
	{
		Start("PlayGameScene", null, () =>
		{
			PlayerData.Instance.SetNewPlayerToFalse();
			PlayerData.Instance.SetSelectedLevel(level);
			if (prepare != null)
			{
				prepare();
			}
		});
	}

	public static void Tap(string objectName, string method)
	{
		GameObject.Find(objectName).SendMessage(method, SendMessageOptions.RequireReceiver);
		EngineLoop.Run(1);
	}

	/// <summary>
	/// A finger down, moved and up, as the host's swipe.
	/// </summary>
	public static void Swipe(float x, float y)
	{
		Vector3 from = new Vector3(480, 320, 0);
		Input.SimulateMouse(from, true, false);
		EngineLoop.Frame();
		Input.SimulateMouse(from + new Vector3(x, y, 0), false, true);
		EngineLoop.Frame();
	}

	public static T Find<T>(string objectName) where T : Component
	{
		return EngineLoop.FindAny(objectName).GetComponent<T>();
	}
}
