/*
 * Animates a floating hit label: it appears beside and above the player at a random spot and tilt,
 * grows, fades out, then destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class HitText : MonoBehaviour {
	TextMesh tm;
	// Use this for initialization
	void Start () {
		tm = GetComponent<TextMesh> ();
		StartCoroutine ("start");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public IEnumerator start() {
		float scale = Random.Range(1f, 1.5f);
		float currentScale = 1.0f;
		float rotation = Random.Range(-15f, 15f);
		transform.position = Globals.player.transform.position + 
			new Vector3 (Globals.player.side*Random.Range(2f, 4f), Random.Range(5f, 7f), 0);
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
		transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		// Grows at 3 units per second from 1.0 to the random target, for example to 1.3 in about
		// 0.1 seconds, then snaps to the target exactly.
		while (currentScale < scale) {
			currentScale += Time.deltaTime*3f;
			transform.localScale = new Vector3(currentScale, currentScale, currentScale);
			yield return false;
		}
		currentScale = scale;
		transform.localScale = new Vector3(currentScale, currentScale, currentScale);
		// Alpha drops by one unit per second of frame time.
		while (tm.color.a > 0) {
			tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, tm.color.a-Time.deltaTime);
			yield return false;
		}
		Destroy(this.gameObject);
	}
}
