using UnityEngine;

/// <summary>
/// The start: registers a builder for each scene, doing what the scene files did.
/// </summary>
public static class GameScenes
{
	public static void Register()
	{
		EngineLoop.RegisterScene("UIScene", UIScene.Build);
		EngineLoop.RegisterScene("PlayGameScene", PlayGameScene.Build);
	}
}
