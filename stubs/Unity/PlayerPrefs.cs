// Stand-in for Unity (UnityEngine): PlayerPrefs, kept as "key<TAB>value" lines in PlayerPrefs.txt under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string loadedFrom;
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		/// <summary>Reads the file again whenever persistentDataPath points at another folder.</summary>
		static Dictionary<string, int> Values
		{
			get
			{
				string path = FilePath;
				if (path != loadedFrom)
				{
					values.Clear();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.LastIndexOf('\t');
							int value;
							if (tab > 0 && int.TryParse(line.Substring(tab + 1), out value)) values[line.Substring(0, tab)] = value;
						}
					}
					loadedFrom = path;
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
