// Stand-in for the Unity engine: Application, Debug, PlayerPrefs and Resources, as src/ calls them.
// Settings: STUB_DATA_PATH moves the persistent data folder (default ~/.game-data), LANG gives the
// system language, STUB_OFFLINE=1 makes the internet unreachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Spanish,
		Korean,
		Portuguese,
		German,
		French,
		Italian,
		Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
		{
			{ "en", SystemLanguage.English }, { "es", SystemLanguage.Spanish }, { "ko", SystemLanguage.Korean },
			{ "pt", SystemLanguage.Portuguese }, { "de", SystemLanguage.German }, { "fr", SystemLanguage.French },
			{ "it", SystemLanguage.Italian }
		};

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("STUB_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				SystemLanguage language;
				return languages.TryGetValue(lang.Length >= 2 ? lang.Substring(0, 2) : lang, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STUB_OFFLINE")) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Output.WriteLine(message);
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// Kept in a file in persistentDataPath, one "key TAB type TAB value" a line, written on every set.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static string loadedFrom;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values()
		{
			if (loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				values.Clear();
				if (File.Exists(loadedFrom))
				{
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						string[] parts = line.Split(new[] { '\t' }, 2);
						if (parts.Length == 2)
							values[parts[0]] = parts[1];
					}
				}
			}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "\t" + pair.Value));
		}

		public static int GetInt(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}
	}
}
