/*
 * Spawns waves of enemy characters on one side of the player and keeps the spawner at a fixed
 * offset from the player. Start prepares the loaded prefab once so that every copy inherits its
 * side, generator and player links. newBatch and newBatch2 then wait a random delay and place a
 * queue of copies, each linked to the one ahead of it. count and lastNpc carry over between calls
 * and are reset only in OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcGenerator : MonoBehaviour
{
	public int side;
	public int count = 0;
	public int maxCount;
	public GameObject prefab;
	public CharacterController prefabSc;
	public GameObject lastNpc;
	public GameObject player;
	public bool ongoingBatch;
	public GameObject frontNpc;
	public Vector3 offset;

	// Use this for initialization
	void Start()
	{
		// The starting world position becomes the offset, so Update keeps the generator at the
		// player's position plus that offset.
		offset = transform.position;
		player = GameObject.FindWithTag ("Player");
		prefab = Resources.Load<GameObject> ("Prefabs/Character" + side.ToString ());
		// Fields set on the prefab asset itself are copied by Instantiate; side 1 gives a Y
		// rotation of 0 and side -1 gives -180.
		prefab.transform.localRotation = Quaternion.Euler (new Vector3 (0, side * 90 - 90, 0));
		prefabSc = prefab.GetComponent<CharacterController> ();
		prefabSc.generator = this;
		prefabSc.isPlayer = false;
		prefabSc.side = side;
		prefabSc.player = player.GetComponent<CharacterController> ();
	}

	void OnEnable()
	{
		count = 0;
		ongoingBatch = false;
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = player.transform.position + offset;
	}

	public IEnumerator newBatch()
	{
		ongoingBatch = true;
		// A float range truncated to int and capped at 15: at difficulty 3 it draws from 4 to 10,
		// at 6 from 7 to 19 before the cap.
		maxCount = (int)Random.Range (2f + (Globals.difficulty - 1f), 4f + (Globals.difficulty - 1f) * 3f);
		if (maxCount > 15) {
			maxCount = 15;
		}

		// The delay shrinks as difficulty rises: up to 3.5 s at difficulty 3 and up to 2 s at 6.
		float waitTime = Time.time + Random.Range (0f, 4f - (Globals.difficulty / 2f - 1f));
		while (waitTime > Time.time) {
			yield return false;
		}

		while (count < maxCount) {
			GameObject npc = (GameObject)Instantiate (prefab);
			CharacterController npcSc = npc.GetComponent<CharacterController> ();

			// One to four combo steps, each -1, 0 or 1, because the integer Range excludes its
			// maximum.
			int comboCount = Random.Range (1, 5);
			npcSc.comboList = new List<int> ();
			for (int i = 0; i < comboCount; i++) {
				npcSc.comboList.Add (Random.Range (-1, 2));
			}

			Animator anim = npc.transform.FindChild ("Rig").GetComponent<Animator> ();

			anim.speed = Random.Range (0.8f, 1.2f);

			if (count == 0) { //first enemy
				frontNpc = npc;
				npcSc.facingPlayer = true;
				npc.transform.position = player.transform.position + new Vector3 (-side * 100, 0, 5);
			} else {
				// Gap from the NPC ahead: 10 to 77.5 at difficulty 3 and 10 to 55 at 6, laid out
				// further from the player along x according to side.
				float currentDistance = Random.Range (10, 100 - Globals.difficulty / 2f * 15f);
				npcSc.facingPlayer = false;
				npcSc.npcInFront = lastNpc;
				npc.transform.position = lastNpc.transform.position - new Vector3 (currentDistance, 0, 0.01f) * side;
			}
			count++;
			lastNpc = npc;
		}
		ongoingBatch = false;
	}

	/// <summary>
	/// Same steps as newBatch.
	/// </summary>
	public IEnumerator newBatch2()
	{
		ongoingBatch = true;
		maxCount = (int)Random.Range (2f + (Globals.difficulty - 1f), 4f + (Globals.difficulty - 1f) * 3f);
		if (maxCount > 15) {
			maxCount = 15;
		}

		float waitTime = Time.time + Random.Range (0f, 4f - (Globals.difficulty / 2f - 1f));
		while (waitTime > Time.time) {
			yield return false;
		}

		while (count < maxCount) {
			GameObject npc = (GameObject)Instantiate (prefab);
			CharacterController npcSc = npc.GetComponent<CharacterController> ();

			int comboCount = Random.Range (1, 5);
			npcSc.comboList = new List<int> ();
			for (int i = 0; i < comboCount; i++) {
				npcSc.comboList.Add (Random.Range (-1, 2));
			}

			Animator anim = npc.transform.FindChild ("Rig").GetComponent<Animator> ();

			anim.speed = Random.Range (0.8f, 1.2f);

			if (count == 0) { //first enemy
				frontNpc = npc;
				npcSc.facingPlayer = true;
				npc.transform.position = player.transform.position + new Vector3 (-side * 100, 0, 5);
			} else {
				float currentDistance = Random.Range (10, 100 - Globals.difficulty / 2f * 15f);
				npcSc.facingPlayer = false;
				npcSc.npcInFront = lastNpc;
				npc.transform.position = lastNpc.transform.position - new Vector3 (currentDistance, 0, 0.01f) * side;
			}
			count++;
			lastNpc = npc;
		}

		ongoingBatch = false;
	}
}
