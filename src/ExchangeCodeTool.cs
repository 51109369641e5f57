/// <summary>
/// Checks redeem codes as KeyConversionControl hands them over: 14 characters from a-z and 0-9,
/// already lowered and stripped of '-' and ' '. The first 2 characters are the code's type (the
/// batch it was issued in). Whether a code is genuine only its issuer can tell, with a key that
/// is not part of the game, so here every code fails the check.
/// </summary>
public class ExchangeCodeTool
{
	private const int TypeLength = 2;

	/// <summary>
	/// True when the issuer vouches for the code; no issuer is reachable, so never.
	/// </summary>
	public static bool CheckExchangeCode(string code)
	{
		return false;
	}

	/// <summary>
	/// True when the player already redeemed a code of the same type; one code of each type may be
	/// redeemed, so the same code twice counts too.
	/// </summary>
	public static bool CheckPlayerHasGetOneTypeCode(string code)
	{
		string[] redeemed = SingletonBase<PlayerData>.Instance.GetExchangeCode();
		if (redeemed == null)
		{
			return false;
		}
		string type = GetCodeType(code);
		for (int i = 0; i < redeemed.Length; i++)
		{
			if (GetCodeType(redeemed[i]) == type)
			{
				return true;
			}
		}
		return false;
	}

	private static string GetCodeType(string code)
	{
		return code.Length < TypeLength ? code : code.Substring(0, TypeLength);
	}
}
