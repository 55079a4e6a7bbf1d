/*
 * Holds game-wide state in static fields that other scripts read and write, and fills it in three
 * steps. Awake finds the tagged player and loads the light and heavy impact and swing clips. Start
 * restores owned weapons, equipped indices and the ad setting from PlayerPrefs. The static
 * Initialize then builds the hit sounds, the weapon catalogue, the default hat and outfit, the
 * tuning values and the combo indicator prefabs, and it appends to the list that Start allocates.
 * During play, getHitString picks hit animations from the current weapon, and Update copies
 * difficulty into speed every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Globals : MonoBehaviour {
	public static float maxSpeed;
	public static float difficulty;
	public static float npcCombatRange;
	public static float slowFactor;
	public static bool hitLock;
	public static GameObject[] comboIndicators;
	public static int bestScore;
	public static int currentScore;
	public static CharacterController player;
	public static bool ending;
	public static CharacterController lastGuy;
	public static AudioClip[] hitSounds;
	public static AudioClip[] hitMarkerSounds;
	public static List<Friend> friends;
	public static Dictionary<int, List<Friend>> friendScores;
	public static bool musicMuted;
	public static bool soundMuted;
	public static bool inputEnabled;
	public static bool adsDisabled;
	public static int gameCount;
	public GameObject adButton;
	public static GameObject adbut;

	public static int currentWeapon;

	public int hatIndex;
	public int outfitIndex;
	public int weaponIndex;

	/// <summary>
	/// One list of owned ids per shop category: index 0 holds weapon ids, and Initialize treats
	/// index 1 as outfits and index 2 as hats.
	/// </summary>
	public static List<int>[] purchaseInfo;

	/// <summary>
	/// Catalogues keyed by id. weaponInfo and itemInfo are structs, so reading an entry gives a
	/// copy, but a weapon's animations list is still shared by reference.
	/// </summary>
	public static Dictionary<int, weaponInfo> weapons;
	public static Dictionary<int, itemInfo> hats;
	public static Dictionary<int, itemInfo> outfits;

	public TextMesh weaponText;
	public TextMesh hatText;
	public TextMesh outfitText;

	public Sprite weaponSprite;
	public Sprite hatSprite;
	public Sprite outfitSprite;

	public static float speed = 0;

	/// <summary>
	/// Index 0 holds the five light clips and index 1 the five heavy ones, as loaded in Awake.
	/// </summary>
	public static List<AudioClip>[] impacts;
	public static List<AudioClip>[] swings;

	public void Awake() {
		// An object tagged Player with a CharacterController must be in the scene; HitText and
		// MasterGenerator both read Globals.player.
		player = GameObject.FindWithTag ("Player").GetComponent<CharacterController> ();

		impacts = new List<AudioClip>[2];
		swings = new List<AudioClip>[2];
		impacts[0] = new List<AudioClip>();
		impacts[1] = new List<AudioClip>();
		swings[0] = new List<AudioClip>();
		swings[1] = new List<AudioClip>();
		for (int i=0; i<5; i++) {
			impacts[0].Add(Resources.Load<AudioClip>("Weapons/sounds/impacts/light/"+(i+1)));
			impacts[1].Add(Resources.Load<AudioClip>("Weapons/sounds/impacts/heavy/"+(i+1)));
			swings[0].Add(Resources.Load<AudioClip>("Weapons/sounds/swings/light/"+(i+1)));
			swings[1].Add(Resources.Load<AudioClip>("Weapons/sounds/swings/heavy/"+(i+1)));
		}
	}

	// Use this for initialization
	public void Start () {
		// Only slot 0 is allocated here. It starts with id 0, so the unarmed weapon is always
		// owned.
		purchaseInfo = new List<int>[3];
		purchaseInfo[0] = new List<int>();
		purchaseInfo[0].Add(0);
		// Keys weapon0 to weapon11 are checked; a missing key reads as 0 and adds nothing.
		for(int i=0; i<12; i++) 
			if(PlayerPrefs.GetInt("weapon"+i) == 1) {	
				purchaseInfo[0].Add(i);
			}


		// Missing keys give 0, which selects the bald hat, the nude outfit and the unarmed weapon.
		hatIndex = PlayerPrefs.GetInt("hatIndex");
		outfitIndex = PlayerPrefs.GetInt("outfitIndex");
		currentWeapon = PlayerPrefs.GetInt("weaponIndex");

		adbut = adButton;

		if(PlayerPrefs.GetInt("ads")==1) {
			adsDisabled = true;
		}
		gameCount = 0;

		inputEnabled = false;
		AudioListener.volume = 1;

		friendScores = new Dictionary<int, List<Friend>> ();
		friends = new List<Friend> ();

		// Any nonzero ads value hides the ad button; 0 or a missing key leaves ads enabled.
		if (PlayerPrefs.GetInt ("ads") == 0) {
			Globals.adsDisabled = false;
		}
		else {
			adsDisabled = true;
			adButton.SetActive(false);
		}
	}

	public static int coin;

	public static int debugCount;

	
	/// <summary>
	/// Called from MenuAndGameStateManager.Start; it must run before weapons, hats, outfits or hitSounds
	/// are read.
	/// </summary>
	public static void Initialize() {

		hitSounds = new AudioClip[5];
		hitMarkerSounds = new AudioClip[10];
		hitSounds [0] = Resources.Load<AudioClip>("Audio/Hit1");
		hitSounds [1] = Resources.Load<AudioClip>("Audio/Hit2");
		hitSounds [2] = Resources.Load<AudioClip>("Audio/Hit3");
		hitSounds [3] = Resources.Load<AudioClip>("Audio/Hit4");
		hitSounds [4] = Resources.Load<AudioClip>("Audio/Hit5");

		for (int i=0; i<10; i++) {
			hitMarkerSounds[i] = Resources.Load<AudioClip>("Audio/Hit_Marker 0" + (i+1));
		}


		hitLock = false;

		weapons = new Dictionary<int, weaponInfo>();
		hats = new Dictionary<int, itemInfo>();
		outfits = new Dictionary<int, itemInfo>();

		weaponInfo weapon;
		// Weapon 0 is the unarmed set: eleven animations, no in-game sprite, price 0 and a fixed
		// range of 5.
		weapon = new weaponInfo (0, "Punch & Kick", "stick_idle", null, null, 0, 0, 5);
				weapon.animations.Add ("AirKick");
				weapon.animations.Add ("FlyingKick");
				weapon.animations.Add ("HeadBash");
				weapon.animations.Add ("Headbutt");
				weapon.animations.Add ("KaratePunch");
				weapon.animations.Add ("KickToKnee");
				weapon.animations.Add ("Knee");
				weapon.animations.Add ("Merickick");
				weapon.animations.Add ("Slide");
				weapon.animations.Add ("Uppercut");
				weapon.animations.Add("BoxPunch");
				weapon.sprite = null;
				weapon.thumbnail = Resources.Load<Sprite> ("Weapons/thumbnail/fist");
				weapons.Add (weapon.id, weapon);
		// Weapon 1 is built by hand, so its range stays 6. Its animations list then serves ids 2
		// to 11 as well.
		weapon = new weaponInfo (1, "Nutcracker", "IdleSword", null, null, 100, 1, 6);
			weapon.animations.Add ("BottomSlash");
			weapon.animations.Add ("SexyBottomSlash");
			weapon.animations.Add ("SexyUpperSlash");
			weapon.animations.Add ("Thrust");
			weapon.animations.Add ("UpperSlash");
		weapon.sprite = Resources.Load<Sprite> ("Weapons/ingame/" + weapon.name);
		weapon.thumbnail = Resources.Load<Sprite>("Weapons/thumbnail/"+weapon.name);
		weapons.Add (weapon.id, weapon);

		// addWeapon receives this same List instance, so weapons 1 to 11 share one animation list
		// and one shuffle state in getHitString.
		addWeapon (2, "Strike", "IdleSword", 150, weapons [1].animations, 1, 0);

		addWeapon (3, "Bloodletter", "IdleSword", 500, weapons [1].animations, -1, 0);
		addWeapon (4, "Axe-calibur", "IdleSword", 1500, weapons [1].animations, -1, 0);
		addWeapon (5, "Reaper", "IdleSword", 1750, weapons [1].animations, -1, 0);
		
		addWeapon (6, "Muramasa", "IdleKatana", 5000, weapons [1].animations, -1, 0);
		addWeapon (7, "Kingslayer", "IdleSword", 7500, weapons [1].animations, -1, 0);
		addWeapon (8, "Neanderthal", "IdleSword", 8000, weapons [1].animations, 1, 0);
		addWeapon (9, "Slice&Dice", "IdleSword", 10000, weapons [1].animations, -1, 0);
		addWeapon (10, "Decapitator", "IdleSword", 15000, weapons [1].animations, -1, 0);
		addWeapon (11, "Oblivion", "IdleSword", 25000, weapons [1].animations, -1, 0);

		// Only id 0 exists in hats and outfits. The hat and outfit purchase loops below start at
		// 1, so they run no iterations.
		itemInfo hat;
		hat = new itemInfo(0, "Nude", string.Empty, 0);
		outfits.Add(hat.id, hat);
		hat = new itemInfo(0, "Baldy", string.Empty, 0);
		hats.Add (hat.id, hat);


		// difficulty 3 falls in the easiest band of MasterGenerator.newString, and Update mirrors
		// it into speed.
		npcCombatRange = 20;
		difficulty = 3;
		slowFactor = 1;
		maxSpeed = 2.75f;

		comboIndicators = new GameObject[3];
		comboIndicators [0] = Resources.Load<GameObject> ("Prefabs/down");
		comboIndicators [1] = Resources.Load<GameObject> ("Prefabs/both");
		comboIndicators [2] = Resources.Load<GameObject> ("Prefabs/up");

		// Starts at 1 because id 0 is free and already counted; purchaseInfo must have been built
		// in Start first, and slots 1 and 2 are never created.
		for (int i=1; i<weapons.Count; i++)
			if(PlayerPrefs.GetInt("weaponPurchaseInfo"+i)==1) {
				purchaseInfo[0].Add(i);
		}

		for (int i=1; i<outfits.Count; i++)
			if(PlayerPrefs.GetInt("outfitPurchaseInfo"+i)==1) {
				purchaseInfo[1].Add(i);
			}

		for (int i=1; i<hats.Count; i++)
			if(PlayerPrefs.GetInt("hatPurchaseInfo"+i)==1) {
				purchaseInfo[2].Add(i);
			}

	}

	/// <summary>
	/// hitSound starts as an empty list. Weapons created through addWeapon get a range taken from
	/// their sprite instead of the value passed in.
	/// </summary>
	public struct weaponInfo{
		public int id;
		public string name;
		public List<AudioClip> hitSound;
		public List<string> animations;
		public string idleAnimation;
		public Sprite sprite;
		public Sprite thumbnail;
		public int price;
		public int soundCode;
		public float range;

		public weaponInfo(int id, string name, string idleAnimation, Sprite sprite, Sprite thumbnail, int price, int soundCode, float range){
			this.id = id;
			this.name = name;
			hitSound = new List<AudioClip>();
			animations = new List<string>();
			this.sprite = sprite;
			this.thumbnail = thumbnail;
			this.idleAnimation = idleAnimation;
			this.price = price;
			this.soundCode = soundCode;
			this.range = range;
		}
	}
	/// <summary>
	/// Shop entry for a hat or outfit; here thumbnail is a path string, not a loaded sprite.
	/// </summary>
	public struct itemInfo{
		public int id;
		public string name;
		public string thumbnail;
		public int price;

		public itemInfo(int id, string name, string thumbnail, int price){
			this.id = id;
			this.name = name;
			this.thumbnail = thumbnail;
			this.price = price;
		}
	}

	void Update() {
		// Any change to difficulty reaches speed on the next frame.
		speed = difficulty;
	}


	/// <summary>
	/// Picks a random index from 1 to the last, never 0, then swaps the choice into slot 0. Slot 0
	/// therefore holds the last animation played, so two hits in a row never repeat. For example,
	/// with [A,B,C,D,E], Random.Range(1,5) yields 1 to 4; picking 3 returns D and leaves
	/// [D,B,C,A,E]. The name plus _GotHit is stored on cc.
	/// </summary>
	public static string getHitString(CharacterController cc) {
		List<string> animations = weapons[currentWeapon].animations;
		int randomIndex = UnityEngine.Random.Range (1, animations.Count);
		Debug.Log (animations.Count + "," + randomIndex);
		string hitAnimation = animations [randomIndex];
		cc.gotHitAnimationName = hitAnimation+"_GotHit";

		// This swap edits the catalogue itself, since the struct copy still points at the same
		// list.
		animations [randomIndex] = animations [0];
		animations[0] = hitAnimation;
		return hitAnimation;
	}

	/// <summary>
	/// Ids must be unique, because Dictionary.Add rejects a key that is already present.
	/// </summary>
	public static void addWeapon(int id, string name, string idleAnimationName, int price, 
	                             List<string> animations, int soundCode, float range) {
		weaponInfo weapon = new weaponInfo (id, name, idleAnimationName, null, null, price, soundCode, range);
		weapon.animations = animations;
		weapon.sprite = Resources.Load<Sprite> ("Weapons/ingame/" + weapon.name);
		// The range argument is replaced by the top edge of the sprite's bounds: a center of 1.2
		// plus an extent of 2.3 gives 3.5. The sprite must exist under Weapons/ingame/<name> for
		// this line to run.
		weapon.range = weapon.sprite.bounds.extents.y + weapon.sprite.bounds.center.y;
		weapon.thumbnail = Resources.Load<Sprite> ("Weapons/thumbnail/" + weapon.name);
		weapons.Add (weapon.id, weapon);
	}

}
