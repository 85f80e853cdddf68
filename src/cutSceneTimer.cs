using UnityEngine;

public class cutSceneTimer : MonoBehaviour {

	public float cutSceneStartTime;
	public float cutSceneDuration;
	public string nextScene;
	// Use this for initialization
	void Start () 
	{
		cutSceneStartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checked every frame, so LoadLevel keeps being called until the scene actually changes.
		if (Time.time > cutSceneStartTime + cutSceneDuration)
		{
			Application.LoadLevel(nextScene);
		}
	
	}
}
