/*
 * Drives the whole game as a player would, then checks what each action leaves behind. A test may
 * first write saved values into PlayerPrefs and call Host.Launch, so that the start scene reads
 * them. It then sends text commands such as "tap Play" through Host.Run and lets the inherited
 * helpers (Wait, WaitUntil, Strike, Kill, Die, Fight) advance game time. The asserts read the
 * static state that the game's scripts publish on MenuAndGameStateManager and Globals, the
 * PlayerPrefs file, and the stubbed store, Facebook and Play Games classes. Host.Run and
 * Host.Report return text in which some tests look for the names of shown objects.
 */
using System;
using System.Globalization;
using System.Linq;
using Facebook;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, through the start's scene and commands.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// Graph API replies keyed by request path, fed in through FB.LoadGraph. The player has one
	/// friend with id 2, and the /2/scores reply gives that friend a score of 1. FacebookFriends
	/// reads that score back as highScore and as the key into Globals.friendScores.
	/// </summary>
	const string graph = "{\"/me?fields=id,first_name,score,friends.fields(first_name)\": {\"id\": \"1\", \"first_name\": \"Sam\", \"friends\": {\"data\": [{\"id\": \"2\", \"first_name\": \"Alex\"}]}},"
		+ "\"/2/scores\": {\"data\": [{\"score\": 1}]}}";

	[Fact]
	public void Launch ()
	{
		// These values are written before Host.Launch so the start scene reads them. As the
		// asserts below show, "music" set to 1 means muted: MusicMuted is found and no MusicSource
		// exists.
		PlayerPrefs.SetInt ("Best", 12);
		PlayerPrefs.SetInt ("coin", 50);
		PlayerPrefs.SetInt ("weapon1", 1);
		PlayerPrefs.SetInt ("weaponIndex", 1);
		PlayerPrefs.SetInt ("music", 1);
		Host.Launch (false);
		Assert.Equal (0, MenuAndGameStateManager.state);
		Assert.Equal ("12", MenuAndGameStateManager.best.text);
		Assert.Equal ("50", MenuAndGameStateManager.coinText.text);
		Assert.Equal ("Nutcracker", MenuAndGameStateManager.weaponText.text);
		Assert.Null (GameObject.Find ("MusicSource"));
		Assert.NotNull (GameObject.Find ("MusicMuted"));
		Assert.Null (GameObject.Find ("SoundMuted"));
		Assert.Same (PlayGamesPlatform.Instance, Social.Active);
		// The interstitial ad must already be loaded once launch ends; it is read through the
		// Interstitial helper at the end of the class.
		Assert.True (Interstitial ().IsLoaded ());
	}

	[Fact]
	public void PlayStartsWaves ()
	{
		Host.Run ("tap Play");
		Wait (1);
		// One second after Play, the menu state 0 has become -1 for a run in progress.
		Assert.Equal (-1, MenuAndGameStateManager.state);
		Assert.True (Globals.player.isStarted);
		Assert.True (MenuAndGameStateManager.leftGen.activeSelf && MenuAndGameStateManager.rightGen.activeSelf);
		Assert.True (Camera.main.orthographicSize > 20);
		// Enemies enter from beyond x = -40 moving right at 30 and from beyond x = 40 moving left
		// at 30, both toward the player.
		CharacterController[] enemies = Host.Enemies ();
		Assert.Contains (enemies, e => e.transform.position.x < -40 && e.rigidbody2D.velocity.x == 30);
		Assert.Contains (enemies, e => e.transform.position.x > 40 && e.rigidbody2D.velocity.x == -30);
	}

	[Fact]
	public void WaveGapsReadTheSameUnderACommaCulture ()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so any float that is formatted and parsed by the
		// current culture while the run starts would come out differently. The finally restores
		// the culture so later tests run under the usual one.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		try {
			Globals.difficulty = 4.8f;
			Host.Run ("tap Play");
			Wait (0.5f);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		string wave = GameObject.Find ("MasterGenerator").GetComponent<MasterGenerator> ().waveString;
		// The wave's gaps are split on '-' and ',' and parsed invariantly, and their sum bounds
		// every enemy's distance. For a wave of "1.5-2", farthest = 100 + 3.5 × 12.5 = 143.75. The
		// point checked next shows the wave string was written with points even under de-DE.
		float farthest = 100 + wave.Split ('-', ',').Sum (gap => float.Parse (gap, CultureInfo.InvariantCulture)) * 12.5f;
		Assert.Contains (".", wave);
		Assert.All (Host.Enemies (), e => Assert.True (Math.Abs (Offset (e)) < farthest));
	}

	[Fact]
	public void StrikeKills ()
	{
		Host.Run ("tap Play");
		// Strike hands back the struck enemy, but the kill lands later, hence the WaitUntil on its
		// tag becoming "Dead".
		CharacterController enemy = Strike ();
		Assert.Equal ("running", Globals.player.playerState);
		WaitUntil (() => enemy.tag == "Dead");
		// These expect score, best and coins all to start at 0. One kill then gives score 1, best
		// 1 and 2 coins, and raises difficulty from 3 (the value Restart asserts after Play) to
		// 3.0225, compared to four decimals.
		Assert.Equal ("1", MenuAndGameStateManager.score.text);
		Assert.Equal ("1", MenuAndGameStateManager.best.text);
		Assert.Equal ("2", MenuAndGameStateManager.coinText.text);
		Assert.Equal (3.0225f, Globals.difficulty, 4);
		Assert.NotEqual (Color.white, MenuAndGameStateManager.scoreEffect.startColor);
		Assert.True (enemy.audio.isPlaying && enemy.audio2.isPlaying);
		HitText word = UnityEngine.Object.FindObjectsOfType<HitText> ().Single ();
		Assert.Contains (word.GetComponent<TextMesh> ().text, new[] { "Craang!", "BONK!", "POW!", "BLAM!", "BANG!", "KAPOW!" });
		Wait (1);
		// Assert.Equal on a Color goes through the stub's tolerant ==, so the 8-bit fractions need
		// only match within 1e-5.
		Assert.Equal (new Color (7f / 255, 13f / 255, 10f / 255), enemy.sr10.color);
		Wait (3);
		// Assert.Null would test the raw reference, which Destroy leaves set; the overloaded == is
		// what reports a destroyed object as null.
		Assert.True (enemy == null);
	}

	[Fact]
	public void DeathEndsTheRun ()
	{
		Host.Run ("tap Play");
		Kill ();
		WaitUntil (() => Globals.ending);
		Assert.False (MenuAndGameStateManager.leftGen.activeSelf || MenuAndGameStateManager.rightGen.activeSelf);
		Assert.Equal ("dying", Globals.player.playerState);
		Assert.Equal (1, Globals.player.flasher.color.a, 1);
		// Half a second after the death, the state is not yet back at the menu value 0. Die then
		// finishes the run, and the asserts that follow read what it saved.
		Wait (0.5f);
		Assert.NotEqual (0, MenuAndGameStateManager.state);
		Die ();
		// The single kill is saved as best 1 and 2 coins, the run is counted in adCount, and the
		// best is reported to the stub leaderboard.
		Assert.Equal (1, PlayerPrefs.GetInt ("Best"));
		Assert.Equal (2, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("adCount"));
		Assert.Equal (1, PlayGamesPlatform.Instance.leaderboards["LEADERBOARD_ID"]);
		Assert.NotNull (GameObject.Find ("DailyRewardPopup"));
		Assert.Null (GameObject.Find ("RatePopup"));
	}

	[Fact]
	public void Restart ()
	{
		Host.Run ("tap Play");
		Kill ();
		Die ();
		// The enemy that killed the player is kept so that the next Play can be shown to have
		// destroyed it.
		CharacterController killer = Globals.lastGuy;
		Host.Run ("tap Play");
		// Vector3 == tolerates differences under 1e-5, so the reset position need not match bit
		// for bit.
		Assert.Equal (new Vector3 (0, -5.84f, -219), Globals.player.transform.position);
		Assert.Equal ("0", MenuAndGameStateManager.score.text);
		Assert.Equal (3, Globals.difficulty);
		Assert.True (killer == null);
		Wait (1);
		Assert.Equal (-1, MenuAndGameStateManager.state);
		Assert.Equal ("standing", Globals.player.playerState);
		Assert.NotEmpty (Host.Enemies ());
	}

	[Fact]
	public void Rate ()
	{
		Host.Run ("tap Rate");
		// The stub's OpenURL records the address in Application.openedURL instead of opening it.
		Assert.StartsWith ("market://details?id=", Application.openedURL);
	}

	[Fact]
	public void SocialButtons ()
	{
		// Each tap on Social toggles the Leaderboard and Facebook buttons that Host.Run lists: the
		// first shows them, the second hides them, the third shows them again. A weapon arrow then
		// hides Facebook.
		Assert.Contains ("Leaderboard Facebook", Host.Run ("tap Social"));
		Assert.DoesNotContain ("Leaderboard", Host.Run ("tap Social"));
		Host.Run ("tap Social");
		Assert.DoesNotContain ("Facebook", Host.Run ("tap WeaponRight"));
	}

	[Fact]
	public void MusicAndSound ()
	{
		Host.Run ("tap Music");
		Host.Run ("tap Sound");
		Assert.True (Globals.musicMuted && Globals.soundMuted);
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Host.Launch (false);
		Assert.True (Globals.musicMuted && Globals.soundMuted);
		Assert.Contains ("MusicMuted SoundMuted", Host.Report ());
		Assert.Null (GameObject.Find ("MusicSource"));
		Host.Run ("tap Music");
		Assert.NotNull (GameObject.Find ("MusicSource"));
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
	}

	[Fact]
	public void RemoveAds ()
	{
		// While StoreInventory.paid stays false, the purchase does not go through, so ads stay on
		// and the button stays. Setting paid to true lets the same tap succeed.
		Host.Run ("tap RemoveAds");
		Assert.False (Globals.adsDisabled);
		Assert.NotNull (GameObject.Find ("RemoveAds"));
		StoreInventory.paid = true;
		Host.Run ("tap RemoveAds");
		Assert.True (Globals.adsDisabled);
		Assert.Null (GameObject.Find ("RemoveAds"));
		// The relaunch shows that the purchase was saved. The refund event for Store.NO_ADS turns
		// ads back on at once, brings the button back and stores 0 under "ads".
		Host.Launch (false);
		Assert.True (Globals.adsDisabled);
		Assert.Null (GameObject.Find ("RemoveAds"));
		StoreEvents.OnMarketRefund (Store.NO_ADS);
		Assert.False (Globals.adsDisabled);
		Assert.NotNull (GameObject.Find ("RemoveAds"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ads"));
	}

	[Fact]
	public void ClosePopup ()
	{
		Host.Run ("tap Play");
		// Play was tapped before the loop and after each death, so runs 1 to 6 end without the
		// rate popup; the seventh death brings it.
		for (int run = 1; run < 7; run++) {
			Die ();
			Assert.Null (GameObject.Find ("RatePopup"));
			Host.Run ("tap Play");
		}
		Die ();
		Assert.NotNull (GameObject.Find ("RatePopup"));
		Host.Run ("tap ClosePopup");
		Assert.Null (GameObject.Find ("RatePopup"));
	}

	[Fact]
	public void WeaponBrowse ()
	{
		// Browsing to a weapon that is not owned previews its name, price, sprite, idle animation
		// and range, and offers Buy, while Globals.currentWeapon stays 0. From index 1, two left
		// taps wrap past 0 to the last weapon.
		Host.Run ("tap WeaponRight");
		Assert.Equal ("Nutcracker", MenuAndGameStateManager.weaponText.text);
		Assert.Equal ("100", MenuAndGameStateManager.buyAmountText.text);
		Assert.Equal ("Weapons/ingame/Nutcracker", MenuAndGameStateManager.weapon.sprite.name);
		Assert.True (Globals.player.anim.GetCurrentAnimatorStateInfo (0).IsName ("IdleSword"));
		Assert.Equal (6, Globals.player.rangeCollider.size.x);
		Assert.NotNull (GameObject.Find ("Buy"));
		Assert.Equal (0, Globals.currentWeapon);
		Host.Run ("tap WeaponLeft");
		Host.Run ("tap WeaponLeft");
		Assert.Equal ("Oblivion", MenuAndGameStateManager.weaponText.text);
		// Once index 11 is owned and the game relaunched, the same left tap selects it with no Buy
		// button, and a further relaunch keeps it selected.
		PlayerPrefs.SetInt ("weapon11", 1);
		Host.Launch (false);
		Host.Run ("tap WeaponLeft");
		Assert.Equal (11, Globals.currentWeapon);
		Assert.Null (GameObject.Find ("Buy"));
		Host.Launch (false);
		Assert.Equal ("Oblivion", MenuAndGameStateManager.weaponText.text);
	}

	[Fact]
	public void BuyWeapon ()
	{
		PlayerPrefs.SetInt ("coin", 150);
		// 150 coins less the price of 100 leaves 50; confirming also marks weapon1 as owned,
		// selects it and closes the popup.
		Host.Launch (false);
		Host.Run ("tap WeaponRight");
		Host.Run ("tap Buy");
		Assert.Equal ("100", MenuAndGameStateManager.coinBuyText.text);
		Host.Run ("tap BuyConfirm");
		Assert.Equal (50, PlayerPrefs.GetInt ("coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon1"));
		Assert.Equal (1, Globals.currentWeapon);
		Assert.Null (GameObject.Find ("BuyPopup"));
		Assert.Null (GameObject.Find ("Buy"));
	}

	[Fact]
	public void OutfitAndHat ()
	{
		Host.Run ("tap HatRight");
		Assert.Equal ("Baldy", MenuAndGameStateManager.hatText.text);
		Host.Run ("tap OutfitLeft");
		Assert.Equal ("Nude", MenuAndGameStateManager.outfitText.text);
		Assert.Equal (0, MenuAndGameStateManager.hatSelectionIndex + MenuAndGameStateManager.outfitSelectionIndex);
	}

	[Fact]
	public void Leaderboard ()
	{
		PlayerPrefs.SetInt ("Best", 5);
		Host.Run ("tap Social");
		// The first Leaderboard tap only authenticates and reports nothing. The second, once the
		// user is authenticated, reports the saved best of 5.
		Host.Run ("tap Leaderboard");
		Assert.True (Social.localUser.authenticated);
		Assert.Empty (PlayGamesPlatform.Instance.leaderboards);
		Host.Run ("tap Social");
		Host.Run ("tap Leaderboard");
		Assert.Equal (5, PlayGamesPlatform.Instance.leaderboards["LEADERBOARD_ID"]);
	}

	[Fact]
	public void FacebookFriends ()
	{
		PlayerPrefs.SetInt ("Best", 4);
		Host.Launch (false);
		FB.LoadGraph (graph);
		Host.Run ("tap Social");
		Host.Run ("tap Facebook");
		// The short wait lets the Facebook replies arrive. The saved best of 4 must be posted
		// exactly once, to /me/scores, as the form field "score".
		Wait (0.1f);
		Friend friend = Globals.friends.Single ();
		Assert.Equal ("Alex", friend.name);
		Assert.Equal (1, friend.highScore);
		Assert.Contains (friend, Globals.friendScores[1]);
		Assert.NotNull (friend.profileTexture);
		Assert.Equal (("/me/scores", "4"), FB.posts.Select (p => (p.path, p.form["score"])).Single ());
	}

	[Fact]
	public void FriendsPicture ()
	{
		FB.LoadGraph (graph);
		Host.Run ("tap Social");
		Host.Run ("tap Facebook");
		Host.Run ("tap Play");
		CharacterController enemy = Strike ();
		// After 2.5 seconds of fighting, the struck enemy wears the friend's picture with a fully
		// opaque border; one second later the border has begun to fade.
		Fight (2.5f);
		Assert.Same (Globals.friends[0].profileTexture, enemy.profilePicture.renderer.material.mainTexture);
		Assert.True (enemy.profileBorder.color.a >= 1);
		Fight (1);
		Assert.True (enemy.profileBorder.color.a < 1);
	}

	[Fact]
	public void DailyReward ()
	{
		// The last claim was yesterday and the count is 2, so slots 0 and 1 show as claimed, slot
		// 2 as claimable now and slot 3 as blank (a null sprite, kept as null by ?.).
		// Substring(12) drops the first twelve characters of each sprite name.
		PlayerPrefs.SetString ("DailyReward", DateTime.Today.AddDays (-1).ToString ());
		PlayerPrefs.SetInt ("ConsecutiveDailyRewardCount", 2);
		Host.Run ("tap Play");
		Die ();
		DailyReward popup = GameObject.Find ("DailyRewardPopup").GetComponent<DailyReward> ();
		Assert.Equal (new[] { "claimed", "claimed", "claimNow", null }, popup.dailyRewardSlots.Take (4).Select (s => s.GetComponent<SpriteRenderer> ().sprite?.name.Substring (12)));
		Assert.False (popup.dailyRewardSlots[1].transform.FindChild ("Money").gameObject.activeSelf);
		Assert.True (popup.dailyRewardSlots[2].transform.FindChild ("Money").gameObject.activeSelf);
	}

	[Fact]
	public void Cheat ()
	{
		Host.Launch (true);
		// Typing the code through Host.Run sets both the shown coins and the saved coins to 10000.
		Host.Run ("type osmanbok");
		Assert.Equal ("10000", MenuAndGameStateManager.coinText.text);
		Assert.Equal (10000, PlayerPrefs.GetInt ("coin"));
	}

	[Fact]
	public void Effects ()
	{
		Transform mist = GameObject.Find ("Mist").transform, moon = GameObject.Find ("Moon").transform;
		// Before play, the left range bar is mirrored by a negative x scale.
		Assert.True (GameObject.Find ("LeftRangeBar").transform.localScale.x < 0);
		Host.Run ("tap Play");
		float mistX = mist.position.x, moonZ = moon.rotation.eulerAngles.z;
		Wait (1);
		// One second moves the mist 2 units right and turns the moon 10 degrees, each checked to 2
		// decimals.
		Assert.Equal (mistX + 2, mist.position.x, 2);
		Assert.Equal (moonZ + 10, moon.rotation.eulerAngles.z, 2);
		WaitForReach ();
		float offset = Offset (Closest ());
		// The bar on the side of the nearest enemy turns grey, and its x scale is the offset
		// divided by 0.11: an offset of -11 gives -100. After the kill it becomes ±20 / 0.11,
		// about ±181.8.
		SpriteRenderer bar = GameObject.Find (offset < 0 ? "LeftRangeBar" : "RightRangeBar").GetComponent<SpriteRenderer> ();
		Assert.Equal (new Color (0.69019607f, 0.69019607f, 0.69019607f), bar.color);
		Assert.Equal (offset / 0.11f, bar.transform.localScale.x, 0);
		CharacterController enemy = Kill ();
		Assert.Equal (Math.Sign (offset) * 20 / 0.11f, bar.transform.localScale.x, 0);
		HitText word = UnityEngine.Object.FindObjectsOfType<HitText> ().Single ();
		float rise = word.transform.position.y - Globals.player.transform.position.y;
		Wait (0.5f);
		// The hit word starts at least 5 above the player. Within 0.5 s it has grown to full scale
		// and begun to fade, and it is destroyed by 2 s.
		Assert.True (rise >= 5 && word.transform.localScale.x >= 1 && word.GetComponent<TextMesh> ().color.a < 1);
		Wait (1.5f);
		Assert.True (word == null);
		Assert.NotEqual (0, GameObject.Find ("Background").transform.localPosition.x);
		// The blood effect has been detached from the rig and is still playing.
		Blood blood = enemy.rig.GetComponent<RigCommands> ().blood;
		Assert.Null (blood.transform.parent);
		Assert.True (blood.GetComponent<ParticleSystem> ().isPlaying);
	}

	/// <summary>
	/// Reads ChartBoostManager's private static field "interstitial" by reflection, with null as
	/// the target because the field is static. Renaming the field breaks this only at run time.
	/// </summary>
	static GoogleMobileAds.Api.InterstitialAd Interstitial ()
	{
		return (GoogleMobileAds.Api.InterstitialAd)typeof (ChartBoostManager).GetField ("interstitial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue (null);
	}
}
