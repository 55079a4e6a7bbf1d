/*
 * Each test starts from the Play constructor's fresh launch, with PlayerPrefs cleared and the
 * random seed fixed at 7. It then drives the game through Host.Run commands and Host.Launch
 * relaunches, and asserts on game statics, PlayerPrefs and console text captured by Output.
 */
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void MissDropsQueuedStrikesAndRecovers ()
	{
		// Relaunching with true lets the later "left" commands act; DeviceTakesTapsNotArrowKeys
		// shows that the default launch ignores them.
		Host.Launch (true);
		Host.Run ("tap Play");
		Wait (0.5f);
		Assert.Contains ("player standing", Host.Run ("tap Left"));
		Host.Run ("left");
		Host.Run ("left");
		Host.Run ("left");
		// The tap starts a strike, and the three presses that follow leave two queued actions.
		Assert.Equal (2, Globals.player.actionQueue.Count);
		// The miss must clear the whole queue and put the player into recoveringAfterMiss, which
		// ends within 0.5 seconds.
		Assert.Contains ("MISSED", Host.Run ("wait 0.3"));
		Assert.Equal ("recoveringAfterMiss", Globals.player.playerState);
		Assert.Empty (Globals.player.actionQueue);
		Wait (0.5f);
		Assert.Equal ("standing", Globals.player.playerState);
	}

	[Fact]
	public void DeviceTakesTapsNotArrowKeys ()
	{
		Host.Run ("tap Play");
		Wait (0.5f);
		Assert.Contains ("player standing", Host.Run ("left"));
		Assert.Contains ("player running", Host.Run ("tap Right"));
	}

	[Fact]
	public void DifficultyRisesToSixAtMost ()
	{
		// Starting at 5.99, one score increase would pass 6, so the value is clamped; the second
		// call shows it stays at 6.
		Globals.difficulty = 5.99f;
		MenuAndGameStateManager.increaseScore ();
		Assert.Equal (6, Globals.difficulty);
		MenuAndGameStateManager.increaseScore ();
		Assert.Equal (6, Globals.difficulty);
	}

	[Fact]
	public void WavesComeFromTheDifficultyBandAndNeverTwiceInARow ()
	{
		MasterGenerator master = GameObject.Find ("MasterGenerator").GetComponent<MasterGenerator> ();
		// Each difficulty is paired with the waveStrings index its band should draw from, for
		// example 4.8 with index 2.
		foreach ((float difficulty, int band) in new[] { (3f, 0), (4f, 1), (4.8f, 2), (5.5f, 3), (6f, 4) }) {
			Globals.difficulty = difficulty;
			master.newString ();
			string first = master.waveString;
			master.newString ();
			Assert.Contains (first, master.waveStrings[band]);
			Assert.Contains (master.waveString, master.waveStrings[band]);
			Assert.NotEqual (first, master.waveString);
		}
	}

	[Fact]
	public void AdShowsPastTwoGamesAtRandomAndAlwaysPastFour ()
	{
		// A count of 1 gives no interstitial on the next call, and a count of 4 always gives one;
		// the fixed seed keeps the random branch repeatable.
		PlayerPrefs.SetInt ("adCount", 1);
		Host.Launch (false);
		Assert.DoesNotContain ("Interstitial shown", Output (ChartBoostManager.addCount));
		PlayerPrefs.SetInt ("adCount", 4);
		Host.Launch (false);
		Assert.Contains ("Interstitial shown", Output (ChartBoostManager.addCount));
		// One call after the shown ad leaves the stored count at 1, and a game over with ads
		// disabled leaves it there.
		ChartBoostManager.addCount ();
		Assert.Equal (1, PlayerPrefs.GetInt ("adCount"));
		Globals.adsDisabled = true;
		MenuAndGameStateManager.gameOver ();
		Assert.Equal (1, PlayerPrefs.GetInt ("adCount"));
	}

	[Fact]
	public void DailyRewardHidesForTodayAndShowsNoStreakAfterAGap ()
	{
		PlayerPrefs.SetString ("DailyReward", DateTime.Today.ToString ());
		Host.Launch (false);
		MenuAndGameStateManager.gameOver ();
		Assert.False (MenuAndGameStateManager.dailyRewardPopup.activeSelf);
		// A last claim two days back with a streak of 2 still opens the popup, but every slot
		// sprite is left empty.
		PlayerPrefs.SetString ("DailyReward", DateTime.Today.AddDays (-2).ToString ());
		PlayerPrefs.SetInt ("ConsecutiveDailyRewardCount", 2);
		Host.Launch (false);
		MenuAndGameStateManager.gameOver ();
		DailyReward popup = MenuAndGameStateManager.dailyRewardPopup.GetComponent<DailyReward> ();
		Assert.True (popup.gameObject.activeSelf);
		Assert.All (popup.dailyRewardSlots, slot => Assert.Null (slot.GetComponent<SpriteRenderer> ().sprite));
	}

	[Fact]
	public void CheatStartsAgainAfterAWrongKeyAndNeedsTheEditor ()
	{
		Host.Run ("type osmanbok");
		Assert.Equal (0, Globals.coin);
		Host.Launch (true);
		// The stray x breaks the match, so only the following full word grants the 10000 coins.
		Host.Run ("type osmxanbok");
		Assert.Equal (0, Globals.coin);
		Host.Run ("type osmanbok");
		Assert.Equal (10000, Globals.coin);
	}

	[Fact]
	public void TooFewCoinsBuyNothing ()
	{
		// 99 coins cannot pay for the next weapon, so coins, ownership and selection stay
		// unchanged and the popup stays open until BuyClose.
		PlayerPrefs.SetInt ("coin", 99);
		Host.Launch (false);
		Host.Run ("tap WeaponRight");
		Host.Run ("tap Buy");
		Host.Run ("tap BuyConfirm");
		Assert.Equal (99, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (0, PlayerPrefs.GetInt ("weapon1"));
		Assert.Equal (0, Globals.currentWeapon);
		Assert.NotNull (GameObject.Find ("BuyPopup"));
		Host.Run ("tap BuyClose");
		Assert.Null (GameObject.Find ("BuyPopup"));
	}

	[Fact]
	public void NoHitSoundsWhileSoundIsMuted ()
	{
		Host.Run ("tap Sound");
		Host.Run ("tap Play");
		CharacterController enemy = Kill ();
		Assert.False (enemy.audio.isPlaying || enemy.audio2.isPlaying);
	}

	[Fact]
	public void FacebookAsksAgainAtMostThreeTimesAndPostsOnlyAHigherBest ()
	{
		Host.Run ("tap Social");
		// Splitting on the message gives one more piece than there are matches, so 5 means four
		// unanswered requests: the first plus three retries.
		Assert.Equal (5, Output (() => { Host.Run ("tap Facebook"); Wait (1); }).Split ("no answer for /me").Length);
		FB.LoadGraph ("{\"/me?fields=id,first_name,score,friends.fields(first_name)\": {\"first_name\": \"Sam\", \"friends\": {\"data\": [{\"id\": \"2\", \"first_name\": \"Alex\"}]}}}");
		Host.Run ("tap Social");
		Host.Run ("tap Facebook");
		WaitUntil (() => Globals.friends.Count == 1);
		Assert.Equal (5, Output (() => Wait (1)).Split ("no answer for /2/scores").Length);
		Assert.Equal (0, Globals.friends[0].highScore);
		Assert.Empty (FB.posts);
		Host.Run ("tap Social");
		Host.Run ("tap Facebook");
		// A second login adds another friend entry, which is the one whose score answer arrives
		// late.
		WaitUntil (() => Globals.friends.Count == 2);
		Wait (0.02f);
		FB.LoadGraph ("{\"/2/scores\": {\"data\": [{\"score\": 3}]}}");
		Wait (0.1f);
		Assert.Equal (3, Globals.friends[1].highScore);
		Assert.Contains (Globals.friends[1], Globals.friendScores[3]);
	}

	static string Output (Action action)
	{
		// Console.Out is process-wide, so it is restored in finally even if the action throws;
		// tests already run one at a time.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
