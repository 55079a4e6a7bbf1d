// Stand-in for UnityEngine's runtime services (Time, Input, Application, Screen, PlayerPrefs,
// Resources, Debug, Social): the host sets time, input and platform; PlayerPrefs live in a file in
// the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, LeftArrow, RightArrow }

	/// <summary>
	/// Holds what the host set for one frame.
	/// </summary>
	public static class Input
	{
		internal static KeyCode keyDown;
		internal static string typed = "";

		public static string inputString { get { return typed; } }

		public static bool GetKeyDown (KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, OSXWebPlayer, WindowsWebPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string openedURL;

		public static void OpenURL (string url)
		{
			openedURL = url;
			Debug.Log ("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";

		static Dictionary<string, string> Load ()
		{
			return File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (file)) : new Dictionary<string, string> ();
		}

		public static int GetInt (string key)
		{
			int value;
			return int.TryParse (GetString (key), out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}

		public static string GetString (string key)
		{
			string value;
			return Load ().TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			Dictionary<string, string> prefs = Load ();
			prefs[key] = value;
			File.WriteAllText (file, JsonSerializer.Serialize (prefs));
		}

		public static void DeleteAll ()
		{
			File.Delete (file);
		}
	}

	/// <summary>
	/// Serves what the host registered; art that nobody registered is a blank placeholder named by
	/// its path.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// The object leaves the scene and becomes an asset, never updated; Instantiate makes live copies.
		public static void Register (string path, GameObject asset)
		{
			Engine.MakeAsset (asset);
			assets[path] = asset;
		}

		public static T Load<T> (string path) where T : Object
		{
			Object asset;
			if (assets.TryGetValue (path, out asset)) {
				return asset as T;
			}
			if (typeof (T) != typeof (Sprite) && typeof (T) != typeof (AudioClip)) {
				return null;
			}
			T art = (T)Activator.CreateInstance (typeof (T));
			art.name = path;
			return art;
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}
}
