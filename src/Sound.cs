using UnityEngine;

/// <summary>
/// Defines no behaviour.
/// </summary>
public class Sound : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
