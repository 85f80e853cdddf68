using UnityEngine;

public class directionSwitcherTrigger : MonoBehaviour {

	/// <summary>
	/// Holds only settings for a camera mover; this class has no behaviour of its own.
	/// </summary>
	public doorTrigger camMover;
	public bool negate;
	public bool NSEW;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
