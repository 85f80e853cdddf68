using UnityEngine;

public class bulletInstance : MonoBehaviour {

	public GameObject explosion;
	public float time;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Both tag checks have empty bodies, so a hit changes nothing yet.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.transform.tag == "Enemy")
		{
		}

		if (col.transform.tag == "Level")
		{
		}
	}
}
