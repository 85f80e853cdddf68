/*
 * Each frame, eases the camera's x and y toward targetX and targetY at rates xSmooth and ySmooth,
 * keeping z fixed at -200.
 */
using UnityEngine;

public class CameraTopDown : MonoBehaviour {
	
	public float targetX;
	public float targetY;
	public float targetXmotion;
	public float targetYmotion;
	public float xSmooth = 8.0f;
	public float ySmooth = 8.0f;
	

	
	
	void Start () {
		
	}
	

	void Update () {
        targetXmotion = Mathf.Lerp(transform.position.x, targetX, xSmooth * Time.deltaTime);

        targetYmotion  =Mathf.Lerp(transform.position.y, targetY, ySmooth * Time.deltaTime);


				transform.position = new Vector3(targetXmotion,targetYmotion, -200.0f);
		

					 
	}
}
