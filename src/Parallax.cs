using UnityEngine;

public class Parallax : MonoBehaviour
{
	public float parallaxFactor;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Moves opposite to the camera's offset from its rest position, scaled by parallaxFactor,
		// and keeps its own z.
		transform.localPosition = -(Camera.main.transform.position - new Vector3(0,10.30f,-220.70f)) * parallaxFactor + new Vector3 (0,0, transform.localPosition.z);
	}
}
