using UnityEngine;

public class Hun : MonoBehaviour {
	private Transform targetT;
	private float speed=2.3f;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Must be called, usually through SendMessage, before Update runs with a target.
	/// </summary>
	void SetTar(Transform target)
	{
		targetT=target;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face the target each frame, then moves forward at speed units per second.
		transform.LookAt(targetT);
		transform.Translate(0, 0, speed*Time.deltaTime);
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only colliders on layer 10 receive AddCount; this object is destroyed after one hit.
		if(other.gameObject.layer==10)
		{
			other.gameObject.SendMessage("AddCount");
			Destroy(gameObject);
		}
	}
}
