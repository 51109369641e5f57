using System.Collections;
using UnityEngine;

/// <summary>
/// Loads scenes and, when the menu comes up, shows showUIBoxType and the day's sign-in. Made once
/// by UIController from the UIScene/LoadingPage prefab and kept across scene loads.
/// </summary>
public class LoadingPage : MonoBehaviour
{
	public static LoadingPage Instance;

	[HideInInspector]
	public UIBoxType showUIBoxType = UIBoxType.MainInterface;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (Application.loadedLevelName == "UIScene")
		{
			ShowUIBox();
		}
	}

	public void LoadScene(string sceneName)
	{
		StartCoroutine(Load(sceneName));
	}

	private IEnumerator Load(string sceneName)
	{
		Application.LoadLevel(sceneName);
		// The new scene's boxes run their Init in Start, one frame after the load.
		yield return null;
		if (sceneName == "UIScene")
		{
			ShowUIBox();
		}
	}

	private void ShowUIBox()
	{
		MainInterfaceControl.Instance.SetTitleSprite();
		UIController.Instance.Show(showUIBoxType);
		if (!SigninBox.Instance.IsSignIn)
		{
			UIController.Instance.Show(UIBoxType.SigninBox);
		}
	}

	public void ShowMainInterfaceButton()
	{
		MainInterfaceControl.Instance.ShowButton();
	}
}
