using UnityEngine;

public enum PlatformItemType
{
	Default,
	DianXin
}

public enum ChannelItemType
{
	Default
}

/// <summary>
/// What the release channel changes: the pay dialogs' cancel button, the logo, the complaint
/// number and how the game quits. Made once, from the UIScene/PlatformSetting prefab, and kept for
/// the whole process.
/// </summary>
public class PlatformSetting : MonoBehaviour
{
	public static PlatformSetting Instance;

	public PlatformItemType PlatformType = PlatformItemType.Default;
	public ChannelItemType ChannelType = ChannelItemType.Default;
	public bool ShowCancelBtn = true;
	public bool ShowSpecialLogo = false;
	public string TelephoneNumber = "000-0000-0000";

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
