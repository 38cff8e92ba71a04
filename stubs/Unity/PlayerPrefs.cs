// Stand-in for Unity (UnityEngine): PlayerPrefs, kept as "key<TAB>value" lines in PlayerPrefs.txt under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly PrefsFile file = new PrefsFile("PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int value;
			return file.Values.TryGetValue(key, out s) && int.TryParse(s, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			file.Values[key] = value.ToString();
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (file.Values.Remove(key)) Save();
		}

		public static void Save()
		{
			file.Save();
		}
	}

	/// <summary>
	/// Settings kept as "key<TAB>value" lines in a file under persistentDataPath, read again
	/// whenever persistentDataPath points at another folder (PreviewLabs' stand-in uses it too).
	/// </summary>
	internal sealed class PrefsFile
	{
		readonly string fileName;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();
		string loadedFrom;

		internal PrefsFile(string fileName) { this.fileName = fileName; }

		internal Dictionary<string, string> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, fileName);
				if (path != loadedFrom)
				{
					values.Clear();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
					loadedFrom = path;
				}
				return values;
			}
		}

		internal void Save()
		{
			Dictionary<string, string> current = Values;
			File.WriteAllLines(loadedFrom, current.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
