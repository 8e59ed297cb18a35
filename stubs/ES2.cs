// Stand-in for Easy Save 2 (ES2): each key is kept as text in a file of its own in
// Application.persistentDataPath, so what is saved is there at the next start.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
	static string FileOf(string key) { return Path.Combine(Application.persistentDataPath, key); }

	public static bool Exists(string key) { return File.Exists(FileOf(key)); }

	public static void Save<T>(T data, string key)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FileOf(key), Convert.ToString(data, CultureInfo.InvariantCulture));
	}

	public static T Load<T>(string key)
	{
		return (T)Convert.ChangeType(File.ReadAllText(FileOf(key)), typeof(T), CultureInfo.InvariantCulture);
	}

	public static void Delete(string key) { File.Delete(FileOf(key)); }
}
