/*
 * Reads, checks and writes whole text files under Application.persistentDataPath, each name joined
 * to that folder by GetPath.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Files of the save, under Application.persistentDataPath.
/// </summary>
public class FileTool
{
	private static string GetPath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	public static bool IsFileExists(string fileName)
	{
		return File.Exists(GetPath(fileName));
	}

	public static string ReadFile(string fileName)
	{
		return File.ReadAllText(GetPath(fileName));
	}

	public static void createORwriteFile(string fileName, string content)
	{
		// Replaces the whole file, or creates it when it is absent.
		File.WriteAllText(GetPath(fileName), content);
	}
}
