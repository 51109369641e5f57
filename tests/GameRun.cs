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
	public static string Start(string scene = "UIScene", string saveFolder = null)
	{
		saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saveFolder);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveFolder);
		EngineLoop.Reset();
		Debug.Quiet = true;
		UIController.FirstIn = true;
		PlayerData.Instance.Refresh();
		GameScenes.Register();
		Application.LoadLevel(scene);
		EngineLoop.Run(2);
		return saveFolder;
	}

	public static void Tap(string objectName, string method)
	{
		GameObject.Find(objectName).SendMessage(method, SendMessageOptions.RequireReceiver);
		EngineLoop.Run(1);
	}

	public static T Find<T>(string objectName) where T : Component
	{
		return EngineLoop.FindAny(objectName).GetComponent<T>();
	}
}
