// Stand-in for the Facebook SDK for Unity (FB, FBResult, MiniJSON). No network here: FB.API answers
// a GET from a graph of path to answer that the host loads (an Error where the graph has no answer)
// and keeps each POST. Answers come on the next frame.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isGameShown);
	public delegate void FacebookDelegate (FBResult result);

	public enum HttpMethod { GET, POST }

	public class FBResult
	{
		public string Error;
		public string Text;
	}

	public static class FB
	{
		public static bool IsLoggedIn;
		public static string UserId;
		public static Dictionary<string, string> graph = new Dictionary<string, string> ();
		public static List<(string path, Dictionary<string, string> form)> posts = new List<(string path, Dictionary<string, string> form)> ();

		// A JSON object of path to answer.
		public static void LoadGraph (string json)
		{
			foreach (JsonProperty answer in JsonDocument.Parse (json).RootElement.EnumerateObject ()) {
				graph[answer.Name] = answer.Value.GetRawText ();
			}
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			Engine.nextFrame.Add (() => onInitComplete ());
		}

		public static void Login (string scope, FacebookDelegate callback)
		{
			Engine.nextFrame.Add (() => {
				IsLoggedIn = true;
				callback (new FBResult ());
			});
		}

		public static void API (string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
		{
			FBResult result = new FBResult ();
			if (method == HttpMethod.POST) {
				posts.Add ((query, formData));
				result.Text = "{\"success\":true}";
			} else if (!graph.TryGetValue (query, out result.Text)) {
				result.Error = "no answer for " + query;
			}
			Engine.nextFrame.Add (() => callback (result));
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects, arrays, strings, numbers (long or double), bools and null.
		public static object Deserialize (string json)
		{
			using (JsonDocument document = JsonDocument.Parse (json)) {
				return Convert (document.RootElement);
			}
		}

		static object Convert (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> members = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ()) {
					members[p.Name] = Convert (p.Value);
				}
				return members;
			case JsonValueKind.Array:
				List<object> items = new List<object> ();
				foreach (JsonElement item in e.EnumerateArray ()) {
					items.Add (Convert (item));
				}
				return items;
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				long whole;
				return e.TryGetInt64 (out whole) ? (object)whole : e.GetDouble ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
