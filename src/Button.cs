using UnityEngine;

/// <summary>
/// A UI button: a tap passes its type to MenuAndGameStateManager.doJob.
/// </summary>
public class Button : MonoBehaviour
{
	public int type;

	void OnMouseDown ()
	{
		MenuAndGameStateManager.doJob (type);
	}
}
