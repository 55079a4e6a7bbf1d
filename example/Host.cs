using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: launches the scene, runs the frames and takes the typed commands.
/// </summary>
public static class Host
{
	static List<string> words = new List<string> ();
	static HashSet<HitText> seen = new HashSet<HitText> ();

	// As a device, or as the Unity editor.
	public static void Launch (bool editor)
	{
		Engine.FreshStart (typeof (Globals).Assembly);
		Application.platform = editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
		seen.Clear ();
		Scene.Build ();
		Frame ();
	}

	/// <summary>
	/// tap NAME, left, right, type LETTERS, wait SECONDS; answers with what the screen shows.
	/// </summary>
	public static string Run (string command)
	{
		words.Clear ();
		string[] parts = command.Trim ().Split (' ', 2);
		string argument = parts.Length > 1 ? parts[1] : "";
		switch (parts[0]) {
		case "tap":
			GameObject target = GameObject.Find (argument);
			if (target == null) {
				return "no active object named " + argument;
			}
			target.SendMessage ("OnMouseDown");
			Frame ();
			break;
		case "left":
			Frame (KeyCode.LeftArrow);
			break;
		case "right":
			Frame (KeyCode.RightArrow);
			break;
		case "type":
			foreach (char letter in argument) {
				Frame (KeyCode.None, letter.ToString ());
			}
			break;
		case "wait":
			for (int i = (int)Math.Round (float.Parse (argument, CultureInfo.InvariantCulture) / Engine.step); i > 0; i--) {
				Frame ();
			}
			break;
		default:
			return "commands: tap NAME, left, right, type LETTERS, wait SECONDS";
		}
		return Report ();
	}

	static void Frame (KeyCode key = KeyCode.None, string typed = "")
	{
		Engine.Frame (key, typed);
		foreach (HitText popped in UnityEngine.Object.FindObjectsOfType<HitText> ()) {
			if (seen.Add (popped)) {
				words.Add (popped.GetComponent<TextMesh> ().text);
			}
		}
	}

	public static string Report ()
	{
		string[] popups = { "RatePopup", "BuyPopup", "DailyRewardPopup", "MusicMuted", "SoundMuted" };
		IEnumerable<string> shown = UnityEngine.Object.FindObjectsOfType<Button> ().Select (b => b.name).Concat (popups.Where (p => GameObject.Find (p) != null))
			.Concat (UnityEngine.Object.FindObjectsOfType<CharacterController> ().Where (c => !c.isPlayer && c.profileBorder.color.a > 0).Select (c => "FriendPicture"));
		return "menu " + MenuAndGameStateManager.state + " | score " + MenuAndGameStateManager.score.text + " | best " + MenuAndGameStateManager.best.text
			+ " | coin " + MenuAndGameStateManager.coinText.text + " | weapon " + MenuAndGameStateManager.weaponText.text
			+ " | price " + MenuAndGameStateManager.buyAmountText.text + " | buy price " + MenuAndGameStateManager.coinBuyText.text
			+ " | hat " + MenuAndGameStateManager.hatText.text + " | outfit " + MenuAndGameStateManager.outfitText.text
			+ "\nwords: " + string.Join (" ", words) + "\nshown: " + string.Join (" ", shown)
			+ "\nplayer " + Globals.player.playerState + " | enemies left: " + Distances (-1) + " | right: " + Distances (1);
	}

	// The live enemies: not the player, not a body.
	public static CharacterController[] Enemies ()
	{
		return UnityEngine.Object.FindObjectsOfType<CharacterController> ().Where (c => !c.isPlayer && c.tag != "Dead").ToArray ();
	}

	// How far off each live enemy stands on one side of the player, nearest first.
	static string Distances (int side)
	{
		float x = Globals.player.transform.position.x;
		return string.Join (" ", Enemies ()
			.Where (c => Math.Sign (c.transform.position.x - x) == side)
			.Select (c => Math.Abs (c.transform.position.x - x)).OrderBy (d => d).Select (d => d.ToString ("0.0", CultureInfo.InvariantCulture)));
	}
}
