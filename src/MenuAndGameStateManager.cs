/*
 * Runs the menu, scoring, game-over and restart flow, the weapon shop, the coin balance, the sound
 * toggles and the store and leaderboard hooks. Inspector fields are copied into static partners in
 * Awake and Start so that the static methods called from elsewhere (doJob, increaseScore,
 * gameOver, restart) can reach them; those statics stay null until both have run. doJob routes
 * numbered button codes either to player moves while state is -1 or to menu actions otherwise.
 * Coins, best score, owned weapons and mute flags live in Globals and are persisted through
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuAndGameStateManager : MonoBehaviour
{
	public static int state; //-1 = playing, 0 = menu_standby, 1 = gameover
	public static Animator animator;
	public static CharacterController main;
	public Button playButton;
	/// <summary>
	/// Each public instance field here that has a static partner is only an inspector slot; Awake
	/// or Start copies it into the static so the static methods can use it.
	/// </summary>
	public GameObject lg;
	public GameObject rg;
	public static GameObject leftGen;
	public static GameObject rightGen;
	public TextMesh scoreObj;
	public TextMesh bestObj;
	public static TextMesh score;
	public static TextMesh best;
	public ParticleSystem scoreEffectObj;
	public static ParticleSystem scoreEffect;
	/// <summary>
	/// Index of the last particle colour chosen in increaseScore, kept so that the next hit never
	/// repeats it.
	/// </summary>
	static int color;
	public static int lastClicked;
	public static bool isClickable;
	public TextMesh t1;
	public TextMesh t2;
	public TextMesh t3;
	public TextMesh t4;
	public TextMesh t5;
	public TextMesh t6;
	public TextMesh t7;
	public TextMesh currentRenderer;
	public static bool canRun;
	public GameObject musicO;
	public GameObject soundO;
	public static GameObject music;
	public static GameObject sound;
	public FacebookController fb;
	public static FacebookController sfb;
	public GameObject soundSourceO;
	public static GameObject soundSource;
	public GameObject googleButton;
	public GameObject facebookButton;
	public static GameObject gb;
	public static GameObject fbb;
	public GameObject popupObj;
	public static GameObject popup;
	/// <summary>
	/// Shop cursors; changeWeapon, changeOutfit and changeHat keep them within the bounds of their
	/// lists by wrapping.
	/// </summary>
	public static int weaponSelectionIndex;
	public static int outfitSelectionIndex;
	public static int hatSelectionIndex;
	public TextMesh wt;
	public TextMesh ht;
	public TextMesh ot;
	public static TextMesh weaponText;
	public static TextMesh hatText;
	public static TextMesh outfitText;
	public static SpriteRenderer weapon;
	public static SpriteRenderer weaponGui;
	public SpriteRenderer wep;
	public SpriteRenderer wepGui;
	public GameObject handObj;
	public static GameObject hand;
	public TextMesh coinTextObj;
	public TextMesh buyAmountTextObj;
	public TextMesh coinBuyTextObj;
	public static TextMesh coinText;
	public static TextMesh buyAmountText;
	public static TextMesh coinBuyText;
	public GameObject buyButtonObj;
	public GameObject buyPopupObj;
	public GameObject dailyRewardPopupObj;
	public static GameObject buyButton;
	public static GameObject buyPopup;
	public static GameObject dailyRewardPopup;
	/// <summary>
	/// Weapon index waiting to be bought; changeWeapon sets it when the selected weapon is not
	/// owned, and buyWeapon reads it.
	/// </summary>
	public static int buyIndex;
	public GameObject leftBottomCoinObj;
	public static GameObject leftBottomCoin;

	/// <summary>
	/// Runs before Start, so the coin label and popups are wired before any Start code uses them. A
	/// stored 1 for sound or music means muted; a missing key reads as 0, which leaves it on.
	/// </summary>
	void Awake()
	{
		soundSource = soundSourceO;
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			Globals.soundMuted = true;
		}
		if (PlayerPrefs.GetInt("music") == 1)
		{
			Globals.musicMuted = true;
		}
		// The sound source object is active only while music is not muted; doJob code 3 keeps it
		// in step.
		soundSource.SetActive(!Globals.musicMuted);

		coinText = coinTextObj;
		buyAmountText = buyAmountTextObj;
		// Loads the saved balance; trySpendCoin and gameOver write it back.
		Globals.coin = PlayerPrefs.GetInt("coin");
		coinText.text = Globals.coin.ToString();
		buyButton = buyButtonObj;
		buyPopup = buyPopupObj;
		coinBuyText = coinBuyTextObj;
		dailyRewardPopup = dailyRewardPopupObj;
		leftBottomCoin = leftBottomCoinObj;
	}

	/// <summary>
	/// Order matters here: weaponText, weapon, hand and weaponGui are assigned, and
	/// Globals.Initialize runs, before editWeapon, which reads all of them and Globals.weapons.
	/// </summary>
	void Start()
	{
		
		weaponGui = wepGui;
		hand = handObj;
		weapon = wep;
		weaponText = wt;
		hatText = ht;
		outfitText = ot;
		popup = popupObj;
		sfb = fb;
		gb = googleButton;
		fbb = facebookButton;

		music = musicO;
		sound = soundO;

		canRun = false;
		lastClicked = 0;
		Globals.Initialize ();
		scoreEffect = scoreEffectObj;
		Globals.bestScore = PlayerPrefs.GetInt ("Best");
		Globals.currentScore = 0;
		score = scoreObj;
		best = bestObj;
		best.text = Globals.bestScore.ToString ();
		leftGen = lg;
		rightGen = rg;
		animator = GetComponent<Animator> ();
		// main is the CharacterController on the object tagged Player; doJob sets isStarted on it
		// to begin play.
		main = GameObject.FindWithTag ("Player").GetComponent<CharacterController> ();
		editWeapon (Globals.currentWeapon);
		// The purchase and refund handlers registered below act only on the no_ads item.
		Soomla.Store.SoomlaStore.Initialize (new Store ());
		Soomla.Store.StoreEvents.OnMarketPurchase += OnMarketPurchase;
		Soomla.Store.StoreEvents.OnMarketPurchaseStarted = OnMarketPurchaseStarted;
		Soomla.Store.StoreEvents.OnMarketRefund += OnMarketRefund;

		// Builds a screen point inset from the right and bottom edges by 40 pixels, scaled against
		// a 752-pixel-wide reference; on a 1504-pixel-wide screen the inset is 80. The UI camera
		// turns it into a world position, and the coin keeps its own z.
		Vector2 corner = GameObject.Find ("UI Camera").GetComponent<Camera> ().ScreenToWorldPoint (new Vector2 (Screen.width - 40 * (Screen.width / 752f), 40 * (Screen.width / 752f)));
		leftBottomCoin.transform.position = new Vector3 (corner.x, corner.y, leftBottomCoin.transform.position.z);
		fbInit ();
	}

	/// <summary>
	/// A completed no_ads purchase turns ads off, stores ads=1 and hides the ad button; any other
	/// item is ignored.
	/// </summary>
	private void OnMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string payload, System.Collections.Generic.Dictionary<string,string> extra)
	{
		if (pvi.ItemId == "no_ads") {
			Globals.adsDisabled = true;
			PlayerPrefs.SetInt ("ads", 1);
			Globals.adbut.SetActive (false);
		}
	}

	private void OnMarketPurchaseStarted(Soomla.Store.PurchasableVirtualItem pvi)
	{
	}

	/// <summary>
	/// Undoes OnMarketPurchase when a no_ads purchase is refunded.
	/// </summary>
	private void OnMarketRefund(Soomla.Store.PurchasableVirtualItem pvi)
	{
		if (pvi.ItemId == "no_ads") {
			Globals.adsDisabled = false;
			PlayerPrefs.SetInt ("ads", 0);
			Globals.adbut.SetActive (true);
		}
	}

	/// <summary>
	/// Keyboard path for editor and web player builds. The key-sequence check runs every frame, and
	/// the arrow keys queue the same actions that doJob queues for codes 6 and 7 on other
	/// platforms, so the two input routes never both run. Here a running player may also queue an
	/// action.
	/// </summary>
	void Update()
	{
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			cheat ();
		}
		if (!Globals.ending && Globals.inputEnabled) {
			if (Globals.player.playerState == "standing" || Globals.player.playerState == "recoveringAfterHit" || Globals.player.playerState == "running") {
				if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
					if (Input.GetKeyDown (KeyCode.LeftArrow)) {
						CharacterController.Action action = new CharacterController.Action (1, 1);
						Globals.player.actionQueue.Add (action);
					}

					if (Input.GetKeyDown (KeyCode.RightArrow)) {
						CharacterController.Action action = new CharacterController.Action (-1, -1);
						Globals.player.actionQueue.Add (action);
					}
				}
			}
		}
	}

	/// <summary>
	/// Single entry point for UI codes. While state is -1, only codes 6 and 7 do anything, and only
	/// on non-editor, non-web builds: they queue Action(1,1) or Action(-1,-1) when input is enabled
	/// and the player is standing or recovering. In any other state the code selects a menu action.
	/// </summary>
	public static void doJob(int type)
	{
		if (state == -1) {
			if (Globals.player.playerState == "standing" || Globals.player.playerState == "recoveringAfterHit") {
				if (Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
					if (type == 6) {
						if (Globals.inputEnabled) {
							if (Globals.player.playerState == "standing" || Globals.player.playerState == "recoveringAfterHit") {
								CharacterController.Action action = new CharacterController.Action (1, 1);
								Globals.player.actionQueue.Add (action);
							}
						}
					} else if(type == 7) {
						if (Globals.inputEnabled) {
							if (Globals.player.playerState == "standing" || Globals.player.playerState == "recoveringAfterHit") {
								CharacterController.Action action = new CharacterController.Action (-1, -1);
								Globals.player.actionQueue.Add (action);
							}
						}
					}
				}
			}
		} else {
			// Any menu code except 2 closes the two social buttons, while code 2 toggles them, so
			// they stay open only until the next other tap.
			if (type != 2) {
				gb.SetActive (false);
				fbb.SetActive (false);
			}

			// Code 0 starts play from standby (state 0) and restarts after game over (state 1); in
			// any other state it does nothing.
			if (type == 0 && state == 0) {
				editWeapon (Globals.currentWeapon);
				animator.speed = 3.5f;
				animator.Play ("play");
				leftGen.SetActive (true);
				rightGen.SetActive (true);
				main.isStarted = true;
			} else if (type == 0 && state == 1) {
				restart ();
			} else if (type == 1) {
				Application.OpenURL ("market://details?id=com.quadanor.stickfight");
			} else if (type == 2) {
				gb.SetActive (!gb.activeInHierarchy);
				fbb.SetActive (!fbb.activeInHierarchy);
			} else if (type == 3) {
				Globals.musicMuted = !Globals.musicMuted;
				// The music object is active while music is muted, and the sound source the
				// opposite way; the stored 1 or 0 is what Awake reads back.
				music.SetActive (Globals.musicMuted);
				if (Globals.musicMuted) {
					PlayerPrefs.SetInt ("music", 1);
				} else {
					PlayerPrefs.SetInt ("music", 0);
				}
				soundSource.SetActive (!Globals.musicMuted);
			} else if (type == 4) {
				Globals.soundMuted = !Globals.soundMuted;
				sound.SetActive (Globals.soundMuted);
				if (Globals.soundMuted) {
					PlayerPrefs.SetInt ("sound", 1);
				} else {
					PlayerPrefs.SetInt ("sound", 0);
				}
			} else if (type == 5) {
				Soomla.Store.StoreInventory.BuyItem ("no_ads");
			} else if (type == 8) {
				popup.SetActive (false);
			} else if (type == 9) {
				changeWeapon (false);
			} else if (type == 10) {
				changeWeapon (true);
			} else if (type == 11) {
				changeOutfit (false);
			} else if (type == 12) {
				changeOutfit (true);
			} else if (type == 13) {
				changeHat (false);
			} else if (type == 14) {
				changeHat (true);
			} else if (type == 15) {
				// Code 15 shows the price of the weapon under the cursor, while code 16 buys
				// buyIndex. These match because changeWeapon sets buyIndex to the cursor whenever
				// it lands on an unowned weapon.
				coinBuyText.text = Globals.weapons [weaponSelectionIndex].price.ToString ();
				buyPopup.SetActive (true);
			} else if (type == 16) {
				buyWeapon ();
			} else if (type == 17) {
				buyPopup.SetActive (false);
			} else if (type == 101) {
				// The first tap only signs in without reporting; once authenticated, a tap reports
				// the saved best and opens the leaderboard.
				if (!Social.localUser.authenticated) {
					Social.localUser.Authenticate ((bool success) => {
					});
				} else {
					Social.ReportScore (PlayerPrefs.GetInt ("Best"), "LEADERBOARD_ID", (bool success) => {
					});
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID");
				}
			} else if (type == 102) {
				sfb.Initialize ();
			}
		}
	}

	/// <summary>
	/// Called once per scoring hit: raises difficulty by 0.0225 up to a cap of 6, shows a random
	/// hit word, recolours and replays the score particles, and increments the current and best
	/// scores. From the restart value of 3, the cap is reached on about the 134th hit, where 6.015
	/// is clamped to 6.
	/// </summary>
	public static void increaseScore()
	{
		if (Globals.difficulty < 6f) {
			Globals.difficulty += 0.0225f;
		}

		if (Globals.difficulty > 6f) {
			Globals.difficulty = 6f;
		}

		TextMesh hitText = ((GameObject)Instantiate (Resources.Load<GameObject> ("Prefabs/hitText"))).GetComponent<TextMesh> ();
		// The integer Range excludes its upper bound, so rand is 0 to 5 and exactly one word is
		// picked.
		int rand = UnityEngine.Random.Range (0, 6);
		if (rand == 0) {
			hitText.text = "Craang!"; 
		}
		if (rand == 1) {
			hitText.text = "BONK!"; 
		}
		if (rand == 2) {
			hitText.text = "POW!"; 
		}
		if (rand == 3) {
			hitText.text = "BLAM!"; 
		}
		if (rand == 4) {
			hitText.text = "BANG!"; 
		}
		if (rand == 5) {
			hitText.text = "KAPOW!"; 
		}
		scoreEffect.Stop ();
		// Redraws until the colour differs from the previous one, so consecutive hits never share
		// one of the four colours.
		int tempColor = UnityEngine.Random.Range (0, 4);
		while (tempColor == color) {
			tempColor = UnityEngine.Random.Range (0, 4);
		}
		color = tempColor;

		if (color == 0) {
			scoreEffect.startColor = new Color (1f, 1f, 1f, 0.27450980392f);
		} else if (color == 1) {
			scoreEffect.startColor = new Color (0f, 0f, 1f, 0.27450980392f);
		} else if (color == 2) {
			scoreEffect.startColor = new Color (0f, 1f, 0f, 0.27450980392f);
		} else if (color == 3) {
			scoreEffect.startColor = new Color (1f, 0f, 0f, 0.27450980392f);
		}
		scoreEffect.Play ();
		Globals.currentScore++;
		score.text = Globals.currentScore.ToString ();
		// The best score is updated in memory only; gameOver writes it to PlayerPrefs.
		if (Globals.currentScore > Globals.bestScore) {
			Globals.bestScore = Globals.currentScore;
			best.text = Globals.currentScore.ToString ();
		}
	}

	/// <summary>
	/// The popup shows only when the counter is exactly 6 before it is incremented, so once per run
	/// of the counter. Best and coin are saved here, which also persists coins earned through
	/// gainCoin.
	/// </summary>
	public static void gameOver()
	{
		if (Globals.gameCount == 6) {
			popup.SetActive (true);
		}
		Globals.gameCount++;
		animator.speed = 1f;
		PlayerPrefs.SetInt ("Best", Globals.bestScore);
		// Ad counting and score reporting are skipped on web player builds.
		if (Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer) {
			if (!Globals.adsDisabled) {
				ChartBoostManager.addCount ();
			}
			Social.ReportScore (Globals.bestScore, "LEADERBOARD_ID", (bool success) => {
			});
		}

		dailyRewardPopup.SetActive (true);
		PlayerPrefs.SetInt ("coin", Globals.coin);
		animator.Play ("gameOver");
	}
	/// <summary>
	/// Returns the player to the start position and standing state, resets difficulty to 3 and the
	/// score to 0, destroys the object held in Globals.lastGuy and re-enables both generators.
	/// </summary>
	public static void restart()
	{
		Globals.player.transform.position = new Vector3 (0f, -5.84f, -219f);
		Globals.player.endingNpc = false;
		animator.speed = 3.5f;
		animator.Play ("restart");
		editWeapon (Globals.currentWeapon);
		Globals.player.playerState = "standing";
		Globals.difficulty = 3f;
		Destroy (Globals.lastGuy.gameObject);
		Globals.player.state = 0;
		Globals.player.collider2D.enabled = true;
		Globals.player.anim.speed = 1f;
		Globals.ending = false;
		leftGen.SetActive (true);
		rightGen.SetActive (true);
		Globals.currentScore = 0;
		score.text = Globals.currentScore.ToString ();
	}

	/// <summary>
	/// Instance method that writes the shared static state doJob branches on.
	/// </summary>
	public void changeState(int s)
	{
		state = s;
	}

	/// <summary>
	/// Coroutine that blocks clicks while currentRenderer fades in. Alpha rises by the frame time
	/// each frame, so a fade from 0 takes about one second; the final assignment pins alpha at 1
	/// because the last step can overshoot.
	/// </summary>
	public IEnumerator fadeText ()
	{
		isClickable = false;
		while (currentRenderer.color.a < 1f) {
			currentRenderer.color = new Color (currentRenderer.color.r, currentRenderer.color.g, currentRenderer.color.b, currentRenderer.color.a + Time.deltaTime);
			yield return false;
		}
		currentRenderer.color = new Color (currentRenderer.color.r, currentRenderer.color.g, currentRenderer.color.b, 1);
		isClickable = true;
	}

	/// <summary>
	/// Syncs the mute icons, then on non-web builds activates Play Games and, unless ads are off,
	/// caches an interstitial.
	/// </summary>
	public void fbInit()
	{
		sound.SetActive (Globals.soundMuted);
		music.SetActive (Globals.musicMuted);
		if (Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer) {
			GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			GooglePlayGames.PlayGamesPlatform.Activate ();
			if (!Globals.adsDisabled) {
				ChartBoostManager.cacheNewInter ();
			}
		}		
	}

	/// <summary>
	/// Steps the weapon cursor with wraparound: with 5 weapons, a right step from 4 goes to 0 and a
	/// left step from 0 goes to 4. An owned weapon is equipped and saved at once; an unowned one is
	/// only previewed, with the buy button shown and buyIndex set.
	/// </summary>
	public static void changeWeapon(bool isRight)
	{
		int old = weaponSelectionIndex;
		if (isRight) {
			weaponSelectionIndex++;
		} else {
			weaponSelectionIndex--;
		}

		if (weaponSelectionIndex < 0) {
			weaponSelectionIndex = Globals.weapons.Count - 1;
		} else if (weaponSelectionIndex > Globals.weapons.Count - 1) {
			weaponSelectionIndex = 0;
		}
		buyAmountText.text = Globals.weapons [weaponSelectionIndex].price.ToString ();
		// Skips the refresh when the index did not move, which happens when there is a single
		// weapon.
		if (weaponSelectionIndex != old) {
			editWeapon (weaponSelectionIndex);
		}

		Globals.player.anim.Play (Globals.weapons [weaponSelectionIndex].idleAnimation);
		// purchaseInfo[0] holds the indices of owned weapons; buyWeapon adds to it.
		if (Globals.purchaseInfo [0].Contains (weaponSelectionIndex)) {
			Globals.currentWeapon = weaponSelectionIndex;
			PlayerPrefs.SetInt ("weaponIndex", Globals.currentWeapon);
			buyButton.SetActive (false);
		} else {
			buyButton.SetActive (true);
			buyIndex = weaponSelectionIndex;
		}
	}

	/// <summary>
	/// Acts only if trySpendCoin succeeds. The weapon is then marked owned in memory and in
	/// PlayerPrefs under "weapon" plus its index, equipped, saved as the current weapon, and both
	/// buy controls are hidden. With too few coins nothing changes and the popup stays open.
	/// </summary>
	public static void buyWeapon()
	{
		if (trySpendCoin (Globals.weapons [buyIndex].price)) {
			Globals.purchaseInfo [0].Add (buyIndex);
			PlayerPrefs.SetInt ("weapon" + buyIndex, 1);
			editWeapon (buyIndex);
			Globals.currentWeapon = buyIndex;
			PlayerPrefs.SetInt ("weaponIndex", Globals.currentWeapon);
			buyButton.SetActive (false);
			buyPopup.SetActive (false);
		}
	}

	/// <summary>
	/// Shows a weapon on the player without changing ownership: animation, name, sprite, thumbnail
	/// and attack range. The range collider is centred at half the range so it spans from the
	/// player out to the full range; a range of 4 gives centre 2 and width 4.
	/// </summary>
	public static void editWeapon(int index)
	{
		Globals.player.anim.Play (Globals.weapons [index].idleAnimation);
		weaponText.text = Globals.weapons [index].name;
		weapon.sprite = Globals.weapons [index].sprite;
		weapon.gameObject.transform.parent = hand.transform;
		Globals.player.rangeCollider.center = new Vector2 (Globals.weapons [index].range / 2f, Globals.player.rangeCollider.center.y);
		Globals.player.rangeCollider.size = new Vector2 (Globals.weapons [index].range, Globals.player.rangeCollider.size.y);
		weaponGui.sprite = Globals.weapons [index].thumbnail;
		// If the player root has drifted more than one unit sideways from its head, the root is
		// moved back under the head on x.
		if (Mathf.Abs (Globals.player.transform.position.x - Globals.player.head.transform.position.x) > 1f) {
			Globals.player.transform.position = new Vector3 (Globals.player.head.transform.position.x, Globals.player.transform.position.y, Globals.player.transform.position.z);
		}
	}

	public static void changeHat(bool isRight)
	{
		hatSelectionIndex = cycle (hatSelectionIndex, isRight, Globals.hats.Count);
		hatText.text = Globals.hats [hatSelectionIndex].name;
	}

	public static void changeOutfit(bool isRight)
	{
		outfitSelectionIndex = cycle (outfitSelectionIndex, isRight, Globals.outfits.Count);
		outfitText.text = Globals.outfits [outfitSelectionIndex].name;
	}

	/// <summary>
	/// Steps a catalogue index with wraparound, as changeWeapon does.
	/// </summary>
	static int cycle(int index, bool isRight, int count)
	{
		// Adding count before the modulo keeps a left step from 0 non-negative: with count 3, (0 -
		// 1 + 3) % 3 is 2. count must be above zero.
		return (index + (isRight ? 1 : -1) + count) % count;
	}

	public void updateCosmetics()
	{
	}

	/// <summary>
	/// Updates the label but does not save; the balance reaches PlayerPrefs on the next successful
	/// trySpendCoin, gameOver or completed key sequence.
	/// </summary>
	public static void gainCoin(int amount)
	{
		Globals.coin += amount;
		coinText.text = Globals.coin.ToString ();
	}

	/// <summary>
	/// Spending the exact balance is allowed and leaves 0; a larger amount returns false and
	/// changes nothing. On success the new balance is saved at once.
	/// </summary>
	public static bool trySpendCoin(int amount)
	{
		if (amount <= Globals.coin) {
			Globals.coin -= amount;
			coinText.text = Globals.coin.ToString ();
			PlayerPrefs.SetInt ("coin", Globals.coin);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tracks an eight-key sequence in cheatCount. Each expected key advances it, any other typed
	/// input resets it to 0, and the last key grants 10000 coins and saves them. More than one
	/// character typed in a single frame also counts as a mismatch.
	/// </summary>
	public static void cheat()
	{
		string inputString = Input.inputString;
		// Frames with no typed characters leave the progress untouched.
		if (inputString != String.Empty) {
			if (inputString == "o" && cheatCount == 0) {
				cheatCount++;
					
			} else if (inputString == "s" && cheatCount == 1) {
				cheatCount++;

			} else if (inputString == "m" && cheatCount == 2) {
				cheatCount++;

			} else if (inputString == "a" && cheatCount == 3) {
				cheatCount++;

			} else if (inputString == "n" && cheatCount == 4) {
				cheatCount++;

			} else if (inputString == "b" && cheatCount == 5) {
				cheatCount++;

			} else if (inputString == "o" && cheatCount == 6) {
				cheatCount++;

			} else if (inputString == "k" && cheatCount == 7) {
				cheatCount = 0;
				gainCoin (10000);
				PlayerPrefs.SetInt ("coin", Globals.coin);
			} else {
				cheatCount = 0;
			}
		}
	}
	/// <summary>
	/// Progress through the key sequence in cheat, from 0 to 7.
	/// </summary>
	public static int cheatCount;
}
