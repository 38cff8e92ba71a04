// Stand-in for Unity (UnityEngine): Application's platform part — URLs, language, folders, screenshots and the log event.
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Korean, Spanish, Unknown }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Raised for every Debug.Log and Debug.LogError.</summary>
		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(condition, stackTrace, type);
		}

		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ja": return SystemLanguage.Japanese;
					case "en": return SystemLanguage.English;
					case "zh":
						// zh-Hans (zh-CN, zh-SG) and zh-Hant (zh-TW, zh-HK, zh-MO) name their script; bare zh does not.
						string name = CultureInfo.CurrentUICulture.Name;
						if (name == "zh-Hans" || name == "zh-CN" || name == "zh-SG") return SystemLanguage.ChineseSimplified;
						if (name == "zh-Hant" || name == "zh-TW" || name == "zh-HK" || name == "zh-MO") return SystemLanguage.ChineseTraditional;
						return SystemLanguage.Chinese;
					case "ko": return SystemLanguage.Korean;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static string productName { get; set; } = "Game";

		static string data, persistent, cache;

		/// <summary>The folder of the built assembly, where Resources/ and StreamingAssets/ are copied.</summary>
		public static string dataPath
		{
			get { return data ?? AppContext.BaseDirectory.TrimEnd('/', '\\'); }
			set { data = value; }
		}

		/// <summary>Settable so that a host or a test can point it at its own folder; created on first use.</summary>
		public static string persistentDataPath
		{
			get { return Folder(persistent ?? Path.Combine(Path.GetTempPath(), productName, "persistent")); }
			set { persistent = value; }
		}

		public static string temporaryCachePath
		{
			get { return Folder(cache ?? Path.Combine(Path.GetTempPath(), productName, "cache")); }
			set { cache = value; }
		}

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>No renderer here: writes a blank (black) PNG of the screen's size under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int scale = Math.Max(1, superSize);
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, BlankPng(Screen.width * scale, Screen.height * scale));
		}

		static byte[] BlankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

			byte[] header = new byte[13];
			BinaryPrimitives.WriteUInt32BigEndian(header, (uint)width);
			BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(4), (uint)height);
			header[8] = 8;		// bits per channel
			header[9] = 2;		// RGB
			Chunk(png, "IHDR", header);

			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];		// filter 0, then black pixels
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BinaryPrimitives.WriteUInt32BigEndian(head, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			png.Write(head, 0, 8);
			png.Write(data, 0, data.Length);
			uint crc = Crc32(Crc32(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(tail, crc);
			png.Write(tail, 0, 4);
		}

		static uint Crc32(uint crc, byte[] bytes, int start, int count)
		{
			for (int i = start; i < start + count; i++)
			{
				crc ^= bytes[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
