// Stand-in for PreviewLabs PlayerPrefs: bool and int settings kept in a text file
// (PreviewLabsPrefs.txt) under Application.persistentDataPath, written by Flush.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private const string FileName = "PreviewLabsPrefs.txt";

		// One "key<TAB>value" per line; tabs, newlines and backslashes are escaped.
		private static Dictionary<string, string> mValues;
		private static string mPath;

		private static Dictionary<string, string> Values
		{
			get
			{
				string path = Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
				if (mValues == null || path != mPath)
				{
					mPath = path;
					mValues = new Dictionary<string, string>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
						{
							int tab = line.IndexOf('\t');
							if (tab < 0) continue;
							mValues[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
				return mValues;
			}
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			string s;
			bool value;
			if (Values.TryGetValue(key, out s) && bool.TryParse(s, out value)) return value;
			return defaultValue;
		}

		public static void SetBool(string key, bool value)
		{
			Values[key] = value ? "True" : "False";
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int value;
			if (Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Writes the settings to the file.</summary>
		public static void Flush()
		{
			Dictionary<string, string> values = Values;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
			{
				sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(mPath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(mPath, sb.ToString(), new UTF8Encoding(false));
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
