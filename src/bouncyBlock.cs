using UnityEngine;

public class bouncyBlock : MonoBehaviour {

	public AudioClip boingClip;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Plays this object's own AudioSource only when a collider tagged PlayerFeet enters the
	/// trigger.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "PlayerFeet")
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
}
