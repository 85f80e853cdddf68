using UnityEngine;

/// <summary>
/// The stats that carry across level loads, read and written through Instance. The first one
/// becomes Instance and is kept; a later one, the reloaded level's own copy, removes its object.
/// </summary>
public class gameStats : MonoBehaviour {

	public static gameStats Instance;
	public int lives;
	public int ammoRounds;
	public int killCount;
	public int coinCount;
	public int keyCount;
	public int health;
	public int playerIndex;
	public float chicken;

	void Awake ()
	{
		if (!Instance)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		else
		{
			Destroy(gameObject);
		}
	}
}
