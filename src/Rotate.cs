using UnityEngine;

public class Rotate : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Spins about z at 10 degrees per second.
		transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles + new Vector3 (0,0, Time.deltaTime * 10));
	}
}
