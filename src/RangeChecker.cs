/*
 * Draws a range bar from a character toward the front enemy of the generator on its side. While
 * that enemy is alive and within maxRange, the bar shortens to the enemy's distance and lightens;
 * otherwise it shows the full range in a dark tone.
 */
using UnityEngine;

public class RangeChecker : MonoBehaviour
{
	public CharacterController characterController;
	public bool isLeft;
	NpcGenerator npcGenerator;
	public float maxRange;
	GameObject currentTarget;
	private SpriteRenderer renderer;
	public bool isStatic;

	// Use this for initialization
	void Start()
	{
		renderer = GetComponent<SpriteRenderer> ();
		if (isLeft) {
			npcGenerator = characterController.leftGenerator;
		} else {
			npcGenerator = characterController.rightGenerator;
		}
		// The x scale is the range divided by 0.11, negated on the left; a maxRange of 2.2 gives
		// 20 or -20.
		transform.localScale = new Vector3 ((isLeft ? -maxRange : maxRange) / 0.11f, transform.localScale.y, 1);
	}

	// Update is called once per frame
	void Update()
	{
		if (!isStatic) {
			// currentTarget is only ever assigned, so this reset runs until a first target is
			// found, or after that object is destroyed.
			if (currentTarget == null) {
				if (isLeft) {
					transform.localScale = new Vector3 (-maxRange / 0.11f, transform.localScale.y, 1);
				} else {
					transform.localScale = new Vector3 (maxRange / 0.11f, transform.localScale.y, 1);
				}
			}

			if (npcGenerator.frontNpc != null) {
				if (npcGenerator.frontNpc.tag != "Dead") {
					if (Vector2.Distance (characterController.transform.position, npcGenerator.frontNpc.transform.position) < maxRange) {
						renderer.color = new Color (0.69019607f, 0.69019607f, 0.69019607f);
						if (isLeft) {
							transform.localScale = new Vector3 (-Vector2.Distance (characterController.transform.position, npcGenerator.frontNpc.transform.position) / 0.11f, transform.localScale.y, 1);
						} else {
							transform.localScale = new Vector3 (Vector2.Distance (characterController.transform.position, npcGenerator.frontNpc.transform.position) / 0.11f, transform.localScale.y, 1);
						}
						if (currentTarget == null) {
							currentTarget = npcGenerator.frontNpc;
						}
					}
				} else {
					renderer.color = new Color (0.14901961f, 0.14901961f, 0.14901961f);
					transform.localScale = new Vector3 ((isLeft ? -maxRange : maxRange) / 0.11f, transform.localScale.y, 1);
				}
			} else {
				renderer.color = new Color (0.14901961f, 0.14901961f, 0.14901961f);
				transform.localScale = new Vector3 ((isLeft ? -maxRange : maxRange) / 0.11f, transform.localScale.y, 1);
			}
		}
	}
}
