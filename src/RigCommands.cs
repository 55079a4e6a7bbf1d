using UnityEngine;

/// <summary>
/// Relays animation events from the rig to the parent CharacterController and to the blood effect.
/// </summary>
public class RigCommands : MonoBehaviour
{
	private CharacterController controller;
	public Blood blood;

	// Use this for initialization
	void Start()
	{
		controller = transform.parent.GetComponent<CharacterController> ();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Hit()
	{
		controller.animHit ();
	}

	public void HitComplete()
	{
		controller.animHitComplete ();
	}

	public void BloodLeaveBody()
	{
		blood.leaveBody ();
	}
}
