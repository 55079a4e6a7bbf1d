/*
 * Drives enemy waves on both sides of the player. Five difficulty lists hold strings such as
 * "1,2,1-2,2": the part before the dash and the part after it are the two sides, and each
 * comma-separated number is a gap worth 12.5 units. Update waits until both NpcGenerators are
 * empty and idle and the player has started. It then calls newString to choose a string and
 * sendWave to split it, possibly swap the sides, and start one spawn coroutine per side. Those
 * coroutines spawn one NPC per frame and keep each generator's count, front NPC and last NPC up to
 * date.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class MasterGenerator : MonoBehaviour {
	
	public NpcGenerator leftGenerator;
	public NpcGenerator rightGenerator;

	public string waveString;

	/// <summary>
	/// One list per difficulty band, indexed as in newString; entry 0 of each list is the string
	/// used last.
	/// </summary>
	public List<string>[] waveStrings;

	void Start () {
		waveStrings = new List<string>[5];
		for (int i=0; i<5; i++) {
			waveStrings[i] = new List<string>();
		}

		waveStrings [0].Add ("1,2,1-2,2");
		waveStrings [0].Add ("2,2-1,1");
		waveStrings [0].Add ("4,1-2,2");
		waveStrings [0].Add ("2,2,1-4,1");
		waveStrings [0].Add ("3-1,1,2");
		waveStrings [0].Add ("1,1-1,1");
		waveStrings [0].Add ("2,1-2,2");
		waveStrings [0].Add ("2,2-1,1,3");
		waveStrings [0].Add ("2,2-1,2,1");
		waveStrings [0].Add ("2,1,2-1");

		waveStrings [1].Add ("2,3,2-1,1,4,3");
		waveStrings [1].Add ("2,1.5,2,1-2,4");
		waveStrings [1].Add ("1,3,1-2,4,1");
		waveStrings [1].Add ("2,1-1.5,2.5,1");
		waveStrings [1].Add ("2,2.5-1,1,2,1");
		waveStrings [1].Add ("2,1-2,2,2");
		waveStrings [1].Add ("1,1,3-1,3,1");
		waveStrings [1].Add ("2,3,3-1,3,3");
		waveStrings [1].Add ("1,2,2,2-2,3,1,3");
		waveStrings [1].Add ("1,3,1-1,2,2,2");

		waveStrings [2].Add ("1.5,1,1.5,1-1,3,1,2");
		waveStrings [2].Add ("3,2.5,3-1,2,1,1.5");
		waveStrings [2].Add ("1.5,2,2,1-3,2,1.5");
		waveStrings [2].Add ("4.5,1,1-1,2,1,1,2.5,1");
		waveStrings [2].Add ("4,1.5,1.5,1-3,3,1.5,1");
		waveStrings [2].Add ("1,3,2-1,1.5,1,2,1");
		waveStrings [2].Add ("1,3,1-2,1,3,1");
		waveStrings [2].Add ("1,2,1,3,1-1,2,3");
		waveStrings [2].Add ("1,4,1,2-1,1,2,1");
		waveStrings [2].Add ("1,3,2,1,1-1,2,2,2,2");

		waveStrings [3].Add ("3,1,2.5,3,1-1,1,3,1.5,1,2");
		waveStrings [3].Add ("1,2.5,1.5,4,1-1,1.5,1,1.5,4");
		waveStrings [3].Add ("7,1.5,2,1.5,1-1,3,3,2.5,1,1");
		waveStrings [3].Add ("1,3,1,3,1-2.5,1,1.5,1,1");
		waveStrings [3].Add ("4.5,1.5,2,1.5,1-1,3,3,2.5,1,1");
		waveStrings [3].Add ("1,3,1-1,2,3,1,1");
		waveStrings [3].Add ("3,1,2,1-1,2,2,2,2,1,1");
		waveStrings [3].Add ("1,3,4,1,2,5-3,3,4,1,5,1,1");
		waveStrings [3].Add ("1,3,2,4,1,3-3,1,4,5,1,2,1");
		waveStrings [3].Add ("1,5,4,4,1-4,3,2,1,1");

		waveStrings [4].Add ("1,3,1.5,5,1-1,1,2.5,1,1,3,1,1.5,1");
		waveStrings [4].Add ("2.5,1,1,3,3,2-1,2,1.5,1,3,3,2.5");
		waveStrings [4].Add ("3,1,4,1-1,2,2.5,1.5,1,1,3,1");
		waveStrings [4].Add ("1,1,2,1-2,1,2,2,1,1");
		waveStrings [4].Add ("1,4,5,3,2,1,1-2,4,1,5,1,2,1");
		waveStrings [4].Add ("1,4,4,3,2,3,1,4-1,2,1,2,4");
		waveStrings [4].Add ("1,4,2,1,5,1-1,1,5,1,2,1,1");
		waveStrings [4].Add ("1,2,1,3,1,3,1-1,3,4,1,2,1,1");


		// Both generators must exist under these exact names.
		leftGenerator = GameObject.Find ("LeftNpcGenerator").GetComponent<NpcGenerator>();
		rightGenerator = GameObject.Find ("RightNpcGenerator").GetComponent<NpcGenerator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// StartCoroutine runs each spawn routine up to its first yield at once, so ongoingBatch is
		// already true on the next frame while count is still 0. This check stops a second wave
		// from starting during that time.
		if (leftGenerator.count == 0 && 
		    rightGenerator.count == 0 &&
		    !leftGenerator.ongoingBatch &&
		    !rightGenerator.ongoingBatch && Globals.player.isStarted) {
			newString();
			if(!waveString.Equals(string.Empty)) sendWave();
		}
	}

	public void sendWave() {
		// A coin flip decides which part goes left, so each string can also appear mirrored.
		string[] sides = waveString.Split (new char[]{'-'});
		string[] leftWave, rightWave;
		if (Random.Range (0, 2) == 0) {
			leftWave = sides[0].Split(new char[]{','});
			rightWave = sides[1].Split(new char[]{','});
		} else {
			leftWave = sides[1].Split(new char[]{','});
			rightWave = sides[0].Split(new char[]{','});
		}

		StartCoroutine ("spawnLeft", leftWave);
		StartCoroutine ("spawnRight", rightWave);
	}

	/// <summary>
	/// Reads the left gaps from last to first and spawns one NPC per frame.
	/// </summary>
	public IEnumerator spawnLeft(string[] leftWave) {
		leftGenerator.ongoingBatch = true;
		for (int i=leftWave.Length-1; i>=0; i--) {
			yield return false;
			GameObject npc = (GameObject)Instantiate (leftGenerator.prefab);
			npc.name = "npc";
			CharacterController npcSc = npc.GetComponent<CharacterController>();
			Animator anim = npc.transform.FindChild("Rig").GetComponent<Animator>();
			anim.speed = Random.Range(0.8f, 1.2f);
			// When the side is empty, the NPC becomes the front one and faces the player. It is
			// placed 100 units plus its gap to the player's left and 5 deeper in z. For left gaps
			// 1,2,1 the NPCs land at -112.5, -137.5 and -150 from the player's x.
			if(leftGenerator.count==0) {
				leftGenerator.frontNpc = npc;
				npcSc.facingPlayer = true;
				// InvariantCulture makes gaps like 1.5 parse with a dot on any device locale.
				npc.transform.position = Globals.player.transform.position +
						new Vector3(-100f-(float.Parse(leftWave[i], CultureInfo.InvariantCulture)*12.5f), 0, 5f);
			}
			else {
				// Each later NPC is linked to the previous one through npcInFront and sits one gap
				// further out and 0.01 apart in z.
				npcSc.facingPlayer = false;
				npcSc.npcInFront = leftGenerator.lastNpc;
				npc.transform.position = leftGenerator.lastNpc.transform.position -
					new Vector3(float.Parse(leftWave[i], CultureInfo.InvariantCulture)*12.5f, 0, 0.01f)*1f;
			}
			leftGenerator.count++;
			leftGenerator.lastNpc = npc;
		}
		leftGenerator.ongoingBatch = false;
	}

	public IEnumerator spawnRight(string[] rightWave) {
		rightGenerator.ongoingBatch = true;
		// Mirrors spawnLeft: gaps are read from first to last, and the -1 factor turns the offset
		// to the right. Right gaps 2,2 put NPCs at +125 and +150 from the player's x.
		for (int i=0; i<rightWave.Length; i++) {
			yield return false;
			GameObject npc = (GameObject)Instantiate (rightGenerator.prefab);
			npc.name = "npc";
			CharacterController npcSc = npc.GetComponent<CharacterController>();
			Animator anim = npc.transform.FindChild("Rig").GetComponent<Animator>();
			anim.speed = Random.Range(0.8f, 1.2f);
			if(rightGenerator.count==0) {
				rightGenerator.frontNpc = npc;
				npcSc.facingPlayer = true;
				npc.transform.position = Globals.player.transform.position +
						new Vector3(100f+(float.Parse(rightWave[i], CultureInfo.InvariantCulture)*12.5f), 0, 5f);
			}
			else {
				npcSc.facingPlayer = false;
				npcSc.npcInFront = rightGenerator.lastNpc;
				npc.transform.position = rightGenerator.lastNpc.transform.position -
					new Vector3(float.Parse(rightWave[i], CultureInfo.InvariantCulture)*12.5f, 0, 0.01f)*-1f;
			}
			rightGenerator.count++;
			rightGenerator.lastNpc = npc;
		}
		rightGenerator.ongoingBatch = false;
	}

	/// <summary>
	/// Swaps a random entry from index 1 onward to the front, so a band with more than one string
	/// never repeats the same string twice in a row. With the starting difficulty of 3, band 0 is
	/// used.
	/// </summary>
	public void newString() {
		int difficultyIndex = 0;
		// The bands are 0.7 wide; from 5.8 up the hardest list is used.
		if (Globals.difficulty < 3.7f) difficultyIndex = 0;
		else if (Globals.difficulty < 4.4f) difficultyIndex = 1;
		else if (Globals.difficulty < 5.1) difficultyIndex = 2;
		else if (Globals.difficulty < 5.8f) difficultyIndex = 3;
		else difficultyIndex = 4;
		int randomIndex = 0;
		if (waveStrings [difficultyIndex].Count > 1) {
			randomIndex = Random.Range (1, waveStrings [difficultyIndex].Count);
			string temp = waveStrings [difficultyIndex] [randomIndex];
			waveStrings [difficultyIndex] [randomIndex] = waveStrings [difficultyIndex] [0];
			waveStrings [difficultyIndex] [0] = temp;
		}
		// With an empty list, waveString keeps its previous value.
		if (waveStrings [difficultyIndex].Count > 0)
			waveString = waveStrings [difficultyIndex] [0];
	}
}
