// Stand-in for the Unity engine's Application (data folder, level loads, quit, a desktop
// platform), PlayerPrefs, WWW and the asset types Texture2D, Sprite and AudioClip. Nothing is drawn
// or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;
		// Stand-in members for the host: the level last asked for, and whether the game asked to quit.
		public static int loadedLevel = -1;
		public static string loadedLevelName;
		public static bool quitRequested;
		public static bool isMobilePlatform => false; // this host is a desktop

		public static string persistentDataPath
		{
			get
			{
				dataPath = dataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SurvivalGame");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		// A load with no scene content: the current scene ends at the end of the frame.
		public static void LoadLevel(int level)
		{
			loadedLevel = level;
			Debug.Log("Load level " + level);
			Engine.endScene = true;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			loadedLevelName = levelName;
			Debug.Log("Load level " + levelName);
			Engine.endScene = true;
			return new AsyncOperation();
		}

		public static void Quit() { quitRequested = true; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	// Fetches at once. WWW_BASE, when set, replaces the scheme and host of an http(s) address.
	public class WWW : YieldInstruction, IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public byte[] bytes = new byte[0];
		public string error;

		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile)
				{
					bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				string redirect = Environment.GetEnvironmentVariable("WWW_BASE");
				if (!string.IsNullOrEmpty(redirect))
				{
					uri = new Uri(new Uri(redirect), uri.PathAndQuery);
				}
				HttpResponseMessage response = client.GetAsync(uri).Result;
				response.EnsureSuccessStatusCode();
				bytes = response.Content.ReadAsByteArrayAsync().Result;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}

		public string text => Encoding.UTF8.GetString(bytes);
		public void Dispose() { bytes = new byte[0]; }

		// An engine texture is always given; bytes that aren't an image give a small blank one.
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(8, 8);
				t.LoadImage(bytes);
				return t;
			}
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public void Apply() { }

		// A real PNG of this size; its pixels are blank.
		public byte[] EncodeToPNG()
		{
			var image = new MemoryStream();
			using (var zlib = new ZLibStream(image, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) zlib.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			writeInt(header, 0, width);
			writeInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			writeChunk(png, "IHDR", header);
			writeChunk(png, "IDAT", image.ToArray());
			writeChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Takes the size from a PNG's header; bytes that aren't a PNG leave the texture as it was.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 137 || Encoding.ASCII.GetString(data, 1, 3) != "PNG") return false;
			width = readInt(data, 16);
			height = readInt(data, 20);
			return true;
		}

		static void writeChunk(Stream png, string type, byte[] data)
		{
			var chunk = new byte[8 + data.Length];
			writeInt(chunk, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			data.CopyTo(chunk, 8);
			var crc = new byte[4];
			writeInt(crc, 0, (int)crc32(chunk, 4, chunk.Length - 4));
			png.Write(chunk);
			png.Write(crc);
		}

		static uint crc32(byte[] data, int start, int count)
		{
			uint crc = 0xFFFFFFFF;
			for (int i = start; i < start + count; i++)
			{
				crc ^= data[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}

		static void writeInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static int readInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	// A host's blank placeholder art is a plain new Sprite.
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}
	}

	public class AudioClip : Object { }
}
