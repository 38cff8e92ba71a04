// Stand-in for PreviewLabs PlayerPrefs: bool and int settings kept in a text file
// (PreviewLabsPrefs.txt) under Application.persistentDataPath, written by Flush.
using System.Globalization;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static readonly PrefsFile mFile = new PrefsFile("PreviewLabsPrefs.txt");

		public static bool GetBool(string key, bool defaultValue)
		{
			string s;
			bool value;
			if (mFile.Values.TryGetValue(key, out s) && bool.TryParse(s, out value)) return value;
			return defaultValue;
		}

		public static void SetBool(string key, bool value)
		{
			mFile.Values[key] = value ? "True" : "False";
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int value;
			if (mFile.Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			mFile.Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Writes the settings to the file.</summary>
		public static void Flush()
		{
			mFile.Save();
		}
	}
}
