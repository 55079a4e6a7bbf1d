using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each case launches the start's scene from the engine's fresh start, with empty PlayerPrefs.
/// </summary>
public abstract class Play
{
	protected Play ()
	{
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (7);
		Host.Launch (false);
	}

	protected static void Wait (float seconds)
	{
		Host.Run (FormattableString.Invariant ($"wait {seconds}"));
	}

	// Runs frames until the condition holds; fails after the limit.
	protected static void WaitUntil (Func<bool> condition, float seconds = 30)
	{
		for (int frames = 0; !condition (); frames++) {
			Assert.True (frames < seconds * 60, "timed out");
			Host.Run ("wait 0.0167");
		}
	}

	protected static CharacterController[] Enemies ()
	{
		return UnityEngine.Object.FindObjectsOfType<CharacterController> ().Where (c => !c.isPlayer && c.tag != "Dead").ToArray ();
	}

	// Signed distance from the player to the nearest live enemy, or 0 with none.
	protected static float Nearest ()
	{
		float x = Globals.player.transform.position.x;
		return Enemies ().Select (c => c.transform.position.x - x).OrderBy (Math.Abs).FirstOrDefault ();
	}

	// Waits for an enemy in reach and taps toward it; returns once the strike has ended.
	protected static void Kill ()
	{
		int score = Globals.currentScore;
		WaitUntil (() => Nearest () != 0 && Math.Abs (Nearest ()) < 16 && Globals.player.playerState == "standing");
		Host.Run (Nearest () < 0 ? "tap Left" : "tap Right");
		WaitUntil (() => Globals.player.playerState == "standing" || Globals.player.playerState == "dying");
		Assert.Equal (score + 1, Globals.currentScore);
	}

	protected static void Die ()
	{
		WaitUntil (() => MenuAndGameStateManager.state == 1);
	}
}
