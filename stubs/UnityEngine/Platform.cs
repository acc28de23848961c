// Stand-in for the Unity engine (not the engine itself): GUI, textures, input, time, the settings
// that the host sets, Social, and the Android bridge (the game's Android activity and its video-ad
// SDK are not here). See README.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets the touches, the mouse position and the buttons held.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static HashSet<string> buttons = new HashSet<string>();
		static HashSet<string> before = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName) && !before.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !buttons.Contains(buttonName) && before.Contains(buttonName); }

		/// <summary>At the end of a frame: what is held now was held before the next one.</summary>
		internal static void Advance() { before = new HashSet<string>(buttons); }
	}

	public class Camera
	{
		public static Camera main = new Camera();

		/// <summary>Screen and world are one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, IPhonePlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = ".";
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.asked.Add("LoadLevel " + Engine.LevelName(index));
			Engine.levelToLoad = index;
		}

		public static void LoadLevel(string name) { LoadLevel(Engine.LevelIndex(name)); }
		public static void OpenURL(string url) { Engine.asked.Add("OpenURL " + url); }
		public static void Quit() { Engine.asked.Add("Quit"); }
	}

	/// <summary>Keeps ints in memory; the host keeps them between launches.</summary>
	public static class PlayerPrefs
	{
		public static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class Font : Object
	{
	}

	public enum FontStyle { Normal }

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>Each OnGUI pass is kept in Engine.drawn; a button takes the host's click when its
	/// rect holds it.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.drawn.Add((image?.name, null, position, color));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (Engine.click is Vector2 point && position.Contains(point))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text)
		{
			Engine.drawn.Add((null, text, position, color));
		}

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(new Color(0, 0, 0, 1), width * height).ToArray();
		}

		/// <summary>Copies the screen, which is blank (black): there is no renderer.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < source.height && destY + y < height; y++)
				for (int x = 0; x < source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
		}

		public void Apply()
		{
		}

		/// <summary>An 8-bit RGB PNG of the pixels, bottom row last.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream rows = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(rows, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					zlib.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						zlib.Write(new[] { Byte(c.r), Byte(c.g), Byte(c.b) });
					}
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255); }

		static byte[] BigEndian(int value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(body);
			png.Write(BigEndian((int)~crc));
		}
	}

	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public List<(string field, byte[] contents, string fileName)> binaryData = new List<(string, byte[], string)>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			binaryData.Add((fieldName, contents, fileName));
		}
	}

	/// <summary>Goes to the active platform, which a plug-in sets.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}

	/// <summary>The game's Android activity is not here: every call to it is kept in Engine.asked,
	/// and a call that returns a value answers the default (false: no ad loaded).</summary>
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Engine.asked.Add("Android " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
		{
			return new T();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
