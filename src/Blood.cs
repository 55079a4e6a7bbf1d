using UnityEngine;

/// <summary>
/// The blood effect on a rig; the "BloodLeaveBody" animation event, relayed by RigCommands, sets it
/// loose where it stands and plays its particles.
/// </summary>
public class Blood : MonoBehaviour
{
	public void leaveBody ()
	{
		transform.parent = null;
		GetComponent<ParticleSystem> ().Play ();
	}
}
