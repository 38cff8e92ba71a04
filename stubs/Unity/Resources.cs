// Stand-in for Unity (UnityEngine): Resources, loading assets from the Resources/ folder copied beside the assembly.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		/// <summary>The asset at a path under Resources/ (no extension), or null. The same asset is returned each time.</summary>
		public static Object Load(string path)
		{
			string file = Find(path);
			if (file == null) return null;
			Object asset;
			if (loaded.TryGetValue(file, out asset) && asset != null) return asset;
			asset = Read(file);
			if (asset != null)
			{
				asset.name = Path.GetFileNameWithoutExtension(file);
				loaded[file] = asset;
			}
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		/// <summary>Nothing to free here: assets are kept for the next Load.</summary>
		public static void UnloadUnusedAssets()
		{
		}

		static string Find(string path)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (name.Length == 0 || !Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase) && Path.GetExtension(f) != ".meta");
		}

		static Object Read(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".wav": return ReadWav(File.ReadAllBytes(file));
				case ".png": return ReadPng(File.ReadAllBytes(file));
				case ".csv":
				case ".txt": return new TextAsset(File.ReadAllText(file, Encoding.UTF8));
				case ".prefab": return ReadPrefab(file);
				default: return null;
			}
		}

		/// <summary>The length is the size of the data chunk over the byte rate of the fmt chunk.</summary>
		static AudioClip ReadWav(byte[] wav)
		{
			if (wav.Length < 12 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE") return null;
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; )
			{
				string id = Encoding.ASCII.GetString(wav, at, 4);
				int size = BitConverter.ToInt32(wav, at + 4);
				if (id == "fmt " && at + 20 <= wav.Length) byteRate = BitConverter.ToInt32(wav, at + 16);
				if (id == "data") return byteRate > 0 ? new AudioClip(Math.Min(size, wav.Length - at - 8) / (float)byteRate) : null;
				at += 8 + size + (size & 1);
			}
			return null;
		}

		/// <summary>The size comes from the IHDR chunk; the pixels stay blank.</summary>
		static Texture2D ReadPng(byte[] png)
		{
			if (png.Length < 24 || Encoding.ASCII.GetString(png, 12, 4) != "IHDR") return null;
			return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		}

		/// <summary>A prefab file names one component type a line.</summary>
		static GameObject ReadPrefab(string file)
		{
			GameObject prefab = UnityHost.Prefab(Path.GetFileNameWithoutExtension(file));
			foreach (string line in File.ReadAllLines(file))
			{
				string typeName = line.Trim();
				if (typeName.Length == 0) continue;
				Type type = ComponentType(typeName);
				if (type == null)
				{
					Debug.LogError("Prefab " + file + ": no component type " + typeName);
					continue;
				}
				// The Transform, or one added before through RequireComponent, is there already.
				Component present = prefab.GetComponent(type);
				if (present == null || present.GetType() != type) prefab.AddComponent(type);
			}
			return prefab;
		}

		static Type ComponentType(string name)
		{
			Type type;
			if (!componentTypes.TryGetValue(name, out type))
			{
				type = AppDomain.CurrentDomain.GetAssemblies()
					.SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
				componentTypes[name] = type;
			}
			return type;
		}
	}
}
