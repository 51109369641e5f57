using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save file's encryption: DES in CBC mode with the key as IV, the text as UTF-8, the
/// cipher text as Base64.
/// </summary>
public class DesCode
{
	public static string PassWord = "Run2Save";

	public static string EncryptDES(string text, string key)
	{
		using (DES des = CreateDES(key))
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	public static string DecryptDES(string text, string key)
	{
		using (DES des = CreateDES(key))
		{
			byte[] data = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	private static DES CreateDES(string key)
	{
		DES des = DES.Create();
		des.Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
		des.IV = des.Key;
		return des;
	}
}
