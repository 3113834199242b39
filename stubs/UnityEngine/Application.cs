/*
 * Stand-in for the Unity engine (not the real engine): the application as an Android build,
 * PlayerPrefs kept in a plain text file under persistentDataPath, and Resources read from the
 * Resources folder copied beside the program (an empty .prefab file is a blank placeholder).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's application, saved settings and resource loading for a console run, with
	/// fixed answers where a device would differ.
	/// </summary>
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }
	public enum SystemLanguage { Chinese, English, Japanese, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");

		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed to Android here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>Settable by the host, as the device's network state.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>From the PERSISTENT_DATA_PATH setting; the host may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		public static SystemLanguage systemLanguage
		{
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
				case "ja": return SystemLanguage.Japanese;
				case "zh": return SystemLanguage.Chinese;
				case "en": return SystemLanguage.English;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel(string name) { EngineHost.LoadLevelAtEndOfFrame(name); }
		/// <summary>
		/// Only prints the address here, unlike Unity, which hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("[Device] opens " + url); }
	}

	/// <summary>One typed value per key, written to the file on every Set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							string[] p = line.Split('\t');
							values[Unescape(p[0])] = p[1] == "int" ? (object)int.Parse(p[2]) : Unescape(p[2]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Rewrites the whole file on every set here, whereas Unity keeps changes until Save or
			// quit.
			File.WriteAllLines(FilePath, values.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "int\t" + kv.Value : "string\t" + Escape((string)kv.Value))));
		}

		static string Escape(string s) { return Uri.EscapeDataString(s); }
		static string Unescape(string s) { return Uri.UnescapeDataString(s); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".xml") || File.Exists(file + ".txt")) {
				asset = new TextAsset { name = name, text = File.ReadAllText(File.Exists(file + ".xml") ? file + ".xml" : file + ".txt") };
			} else if (File.Exists(file + ".prefab")) {
				GameObject placeholder = new GameObject(name, true);
				placeholder.AddComponent<Renderer>();
				placeholder.AddComponent<Animator>();
				placeholder.AddComponent<ParticleSystem>();
				placeholder.AddComponent<PolygonCollider2D>();
				asset = placeholder;
			}
			if (asset != null) loaded[path] = asset;
			return asset;
		}
	}
}
