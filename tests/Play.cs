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
		Host.Launch (false);
		UnityEngine.Random.InitState (7);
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

	protected static float Offset (CharacterController enemy)
	{
		return enemy.transform.position.x - Globals.player.transform.position.x;
	}

	protected static CharacterController Closest ()
	{
		return Host.Enemies ().OrderBy (e => Math.Abs (Offset (e))).FirstOrDefault ();
	}

	// The closest enemy is in reach and the player free to strike.
	static bool InReach ()
	{
		CharacterController enemy = Closest ();
		return enemy != null && Math.Abs (Offset (enemy)) < 16 && (Globals.player.playerState == "standing" || Globals.player.playerState == "recoveringAfterHit");
	}

	protected static void WaitForReach ()
	{
		WaitUntil (InReach);
	}

	// Taps toward the closest enemy when it is in reach; returns it, or null.
	static CharacterController TryStrike ()
	{
		if (!InReach ()) {
			return null;
		}
		CharacterController enemy = Closest ();
		Host.Run (Offset (enemy) < 0 ? "tap Left" : "tap Right");
		return enemy;
	}

	protected static CharacterController Strike ()
	{
		CharacterController enemy = null;
		WaitUntil (() => (enemy = TryStrike ()) != null);
		return enemy;
	}

	// Runs the frames for a while, striking each enemy that comes in reach.
	protected static void Fight (float seconds)
	{
		float end = Time.time + seconds;
		WaitUntil (() => TryStrike () == null && Time.time >= end);
	}

	protected static CharacterController Kill ()
	{
		CharacterController enemy = Strike ();
		WaitUntil (() => enemy.tag == "Dead");
		return enemy;
	}

	// Waits for the run to start, then for its game over.
	protected static void Die ()
	{
		WaitUntil (() => MenuAndGameStateManager.state == -1);
		WaitUntil (() => MenuAndGameStateManager.state == 1);
	}
}
