using UnityEngine;

public class Mist : MonoBehaviour
{
	public float speed = 1;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Drifts along x at speed units per second, independent of frame rate.
		transform.position += new Vector3 (Time.deltaTime * speed, 0, 0);
	}
}
