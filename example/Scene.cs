using UnityEngine;

/// <summary>
/// Builds the scene that Unity would load, with the prefabs and the animator clips that its assets
/// hold: every inspector field that the scripts read, every name and tag that they look up.
/// </summary>
public static class Scene
{
	static readonly string[] attacks = {
		"AirKick", "FlyingKick", "HeadBash", "Headbutt", "KaratePunch", "KickToKnee", "Knee", "Merickick", "Slide", "Uppercut", "BoxPunch",
		"BottomSlash", "SexyBottomSlash", "SexyUpperSlash", "Thrust", "UpperSlash"
	};

	public static void Build ()
	{
		RuntimeAnimatorController fighter = Fighter ();
		// Globals comes first: its Start reads the saved weapon before the menu's Start shows it.
		GameObject globals = Make ("Globals");
		Globals g = globals.AddComponent<Globals> ();

		GameObject camera = Make ("Main Camera", null, 0, 10.30f, -220.70f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ().orthographicSize = 20;
		Make ("UI Camera", null, 0, 0, -230).AddComponent<Camera> ().orthographicSize = 10;
		SpriteRenderer flasher = Make ("Flasher", camera.transform, 0, 0, 1).AddComponent<SpriteRenderer> ();
		flasher.color = new Color (1, 1, 1, 0);

		GameObject player = Make ("Player", null, 0, -5.84f, -219);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		Box (player);
		CharacterController pc = player.AddComponent<CharacterController> ();
		pc.isPlayer = true;
		pc.flasher = flasher;
		Rig (pc, fighter);
		GameObject hand = Make ("Hand", pc.rig.transform, 2, 5);
		GameObject range = Make ("Range", player.transform);
		pc.rangeCollider = Box (range);
		pc.rangeCollider.size = new Vector2 (0, 12);
		range.SetActive (false);
		pc.stopper = Make ("stopper", null, 1000, -5.84f);
		Box (pc.stopper).size = new Vector2 (1, 40);

		GameObject left = Make ("LeftNpcGenerator");
		left.AddComponent<NpcGenerator> ().side = 1;
		GameObject right = Make ("RightNpcGenerator");
		right.AddComponent<NpcGenerator> ().side = -1;
		pc.leftGenerator = left.GetComponent<NpcGenerator> ();
		pc.rightGenerator = right.GetComponent<NpcGenerator> ();
		Make ("MasterGenerator").AddComponent<MasterGenerator> ();
		pc.rangeChecker = Make ("RangeBars");
		foreach (bool isLeft in new bool[] { true, false }) {
			GameObject bar = Make (isLeft ? "LeftRangeBar" : "RightRangeBar", pc.rangeChecker.transform);
			bar.AddComponent<SpriteRenderer> ();
			RangeChecker checker = bar.AddComponent<RangeChecker> ();
			checker.characterController = pc;
			checker.isLeft = isLeft;
			checker.maxRange = 20;
		}

		Make ("Background").AddComponent<Parallax> ().parallaxFactor = 0.5f;
		Make ("Mist", null, 0, 0, -200).AddComponent<Mist> ().speed = 2;
		Make ("Moon", null, 30, 40, -190).AddComponent<Rotate> ();

		GameObject menu = Make ("Menu");
		menu.AddComponent<Animator> ().runtimeAnimatorController = Controller (Clip ("play", "changeState", -1), Clip ("restart", "changeState", -1), Clip ("gameOver", "changeState", 1));
		MenuAndGameStateManager m = menu.AddComponent<MenuAndGameStateManager> ();
		m.fb = menu.AddComponent<FacebookController> ();
		m.lg = left;
		m.rg = right;
		m.scoreObj = Text ("Score", menu);
		m.scoreObj.text = "0";
		m.bestObj = Text ("Best", menu);
		m.coinTextObj = Text ("Coin", menu);
		m.wt = Text ("WeaponName", menu);
		m.ht = Text ("HatName", menu);
		m.ot = Text ("OutfitName", menu);
		m.buyAmountTextObj = Text ("Price", menu);
		m.scoreEffectObj = Make ("ScoreEffect", menu.transform).AddComponent<ParticleSystem> ();
		m.soundSourceO = Make ("MusicSource", menu.transform);
		m.soundSourceO.AddComponent<AudioSource> ();
		m.musicO = Make ("MusicMuted", menu.transform);
		m.soundO = Make ("SoundMuted", menu.transform);
		m.wep = Make ("Weapon", hand.transform).AddComponent<SpriteRenderer> ();
		m.wepGui = Make ("WeaponThumbnail", menu.transform).AddComponent<SpriteRenderer> ();
		m.handObj = hand;
		m.leftBottomCoinObj = Make ("CoinIcon", menu.transform);

		m.playButton = Button ("Play", 0, menu);
		Button ("Rate", 1, menu);
		Button ("Social", 2, menu);
		Button ("Music", 3, menu);
		Button ("Sound", 4, menu);
		g.adButton = Button ("RemoveAds", 5, menu).gameObject;
		Button ("Left", 6, menu);
		Button ("Right", 7, menu);
		Button ("WeaponLeft", 9, menu);
		Button ("WeaponRight", 10, menu);
		Button ("OutfitLeft", 11, menu);
		Button ("OutfitRight", 12, menu);
		Button ("HatLeft", 13, menu);
		Button ("HatRight", 14, menu);
		m.buyButtonObj = Button ("Buy", 15, menu).gameObject;
		m.googleButton = Button ("Leaderboard", 101, menu).gameObject;
		m.facebookButton = Button ("Facebook", 102, menu).gameObject;
		m.popupObj = Make ("RatePopup", menu.transform);
		Button ("ClosePopup", 8, m.popupObj);
		m.buyPopupObj = Make ("BuyPopup", menu.transform);
		m.coinBuyTextObj = Text ("BuyPrice", m.buyPopupObj);
		Button ("BuyConfirm", 16, m.buyPopupObj);
		Button ("BuyClose", 17, m.buyPopupObj);
		foreach (GameObject hidden in new GameObject[] { m.buyButtonObj, m.googleButton, m.facebookButton, m.popupObj, m.buyPopupObj }) {
			hidden.SetActive (false);
		}

		m.dailyRewardPopupObj = Make ("DailyRewardPopup", menu.transform);
		DailyReward daily = m.dailyRewardPopupObj.AddComponent<DailyReward> ();
		daily.claimed = Resources.Load<Sprite> ("DailyReward/claimed");
		daily.claimNow = Resources.Load<Sprite> ("DailyReward/claimNow");
		daily.unknown = Resources.Load<Sprite> ("DailyReward/unknown");
		daily.dailyRewardSlots = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			daily.dailyRewardSlots[i] = Make ("Day" + (i + 1), m.dailyRewardPopupObj.transform);
			daily.dailyRewardSlots[i].AddComponent<SpriteRenderer> ();
			Make ("Money", daily.dailyRewardSlots[i].transform);
		}
		m.dailyRewardPopupObj.SetActive (false);

		Resources.Register ("Prefabs/Character1", Enemy ("Character1", fighter));
		Resources.Register ("Prefabs/Character-1", Enemy ("Character-1", fighter));
		GameObject hitText = Make ("hitText");
		hitText.AddComponent<TextMesh> ();
		hitText.AddComponent<HitText> ();
		Resources.Register ("Prefabs/hitText", hitText);
	}

	static GameObject Enemy (string name, RuntimeAnimatorController fighter)
	{
		GameObject enemy = Make (name);
		enemy.AddComponent<Rigidbody2D> ();
		Box (enemy);
		CharacterController cc = enemy.AddComponent<CharacterController> ();
		cc.audio = enemy.AddComponent<AudioSource> ();
		cc.audio2 = enemy.AddComponent<AudioSource> ();
		Rig (cc, fighter);
		cc.sr1 = Part (cc, 1);
		cc.sr2 = Part (cc, 2);
		cc.sr3 = Part (cc, 3);
		cc.sr4 = Part (cc, 4);
		cc.sr5 = Part (cc, 5);
		cc.sr6 = Part (cc, 6);
		cc.sr7 = Part (cc, 7);
		cc.sr8 = Part (cc, 8);
		cc.sr9 = Part (cc, 9);
		cc.sr10 = Part (cc, 10);
		cc.profilePicture = Make ("ProfilePicture", enemy.transform);
		cc.profilePicture.AddComponent<Renderer> ();
		cc.profileBorder = Make ("Border", cc.profilePicture.transform).AddComponent<SpriteRenderer> ();
		cc.profileBorder.color = new Color (1, 1, 1, 0);
		return enemy;
	}

	// The rig: its Animator, RigCommands with the Blood child, and the head.
	static void Rig (CharacterController cc, RuntimeAnimatorController fighter)
	{
		cc.rig = Make ("Rig", cc.transform);
		cc.rig.AddComponent<Animator> ().runtimeAnimatorController = fighter;
		GameObject blood = Make ("Blood", cc.rig.transform, 0, 6);
		blood.AddComponent<ParticleSystem> ();
		cc.rig.AddComponent<RigCommands> ().blood = blood.AddComponent<Blood> ();
		cc.head = Make ("Head", cc.rig.transform, 0, 5.3f);
	}

	static SpriteRenderer Part (CharacterController cc, int index)
	{
		return Make ("Part" + index, cc.rig.transform).AddComponent<SpriteRenderer> ();
	}

	// Each attack fires Hit and then HitComplete; each "<attack>_GotHit" fires BloodLeaveBody.
	static RuntimeAnimatorController Fighter ()
	{
		AnimationClip[] clips = new AnimationClip[attacks.Length * 2];
		for (int i = 0; i < attacks.Length; i++) {
			clips[i] = Clip (attacks[i], "Hit", 0, 0.25f);
			clips[i].events = new AnimationEvent[] { clips[i].events[0], new AnimationEvent { functionName = "HitComplete", time = 0.5f } };
			clips[attacks.Length + i] = Clip (attacks[i] + "_GotHit", "BloodLeaveBody", 0, 0.2f);
		}
		return Controller (clips);
	}

	static RuntimeAnimatorController Controller (params AnimationClip[] clips)
	{
		return new RuntimeAnimatorController { animationClips = clips };
	}

	static AnimationClip Clip (string name, string function, int argument, float time = 0.5f)
	{
		AnimationClip clip = new AnimationClip { name = name };
		clip.events = new AnimationEvent[] { new AnimationEvent { functionName = function, time = time, intParameter = argument } };
		return clip;
	}

	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject (name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3 (x, y, z);
		return made;
	}

	static BoxCollider2D Box (GameObject body)
	{
		BoxCollider2D box = body.AddComponent<BoxCollider2D> ();
		box.center = new Vector2 (0, 6);
		box.size = new Vector2 (4, 12);
		return box;
	}

	static TextMesh Text (string name, GameObject parent)
	{
		return Make (name, parent.transform).AddComponent<TextMesh> ();
	}

	static Button Button (string name, int type, GameObject parent)
	{
		Button button = Make (name, parent.transform).AddComponent<Button> ();
		button.type = type;
		return button;
	}
}
