/*
 * Runs a model selection menu over this object's children. Start collects and hides every child,
 * then shows the one at selectionIndex. Update steps left or right on horizontal input, with at
 * most one step per half second, showing one model at a time. Pressing Shoot stores the chosen
 * index in gameStats.Instance and loads the level named by warpToLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterCreation : MonoBehaviour {

    private List<GameObject> models;
    public int selectionIndex = 1;
	public float Hmove;
	public float Vmove;
	public float lastToggleTime;
	public int count;
	public int playerIndex;
	public gameStats gameStats;
	public GameObject persistentData;
	public bool selected;
	public AudioSource[] sounds;
	public AudioSource noise1;
	public string warpToLevel;


    void Start() {
        models = new List<GameObject>();

        foreach (Transform child in transform) {
            models.Add(child.gameObject);
            child.gameObject.SetActive(false);
        }

        // selectionIndex starts at 1, so at least two children are needed or this indexing throws.
        models[selectionIndex].SetActive(true);
		sounds = GetComponents<AudioSource>();
		// Needs at least one AudioSource on this object.
		noise1 = sounds[0];
    }

    void Update() {
		

		Hmove = Input.GetAxisRaw("Horizontal");
		
		
		count = models.Count;
		
		// The step needs input past 0.5, more than 0.5 s since the last step, and a model still to
		// the right.
		if (Hmove > 0.5 && Time.time > lastToggleTime + 0.5 && selectionIndex < count - 1) {
			if (selectionIndex >= count - 1){
				return;
			}
			selectionIndex += 1;
			lastToggleTime = Time.time;
			// selectionIndex already equals the argument here, so Select returns at once and the
			// two lines below do the swap.
			Select(selectionIndex);
			models[selectionIndex-1].SetActive(false);
        	models[selectionIndex].SetActive(true);

		
			noise1.Play();

		}
		
		if (Hmove < -0.5 && Time.time > lastToggleTime + 0.5 && selectionIndex > 0) {
			if (selectionIndex < 1){
				return;
			}
			selectionIndex -= 1;
			lastToggleTime = Time.time;
			Select(selectionIndex);
			models[selectionIndex+1].SetActive(false);
        	models[selectionIndex].SetActive(true);

			noise1.Play();
		}

		if (Input.GetButtonDown("Shoot")) {
				gameStats.Instance.playerIndex = selectionIndex;
				selected = true;
				noise1.Play();

				Application.LoadLevel (warpToLevel);
				
					
		}
		
		
    }
	
	/// <summary>
	/// Hides the current model and shows the one at index; an index equal to the current one or out
	/// of range changes nothing.
	/// </summary>
	public void Select(int index) {

        if (index == selectionIndex) {
            return;
        }

        if (index < 0 || index >= models.Count) {
            return;
        }
        
    	models[selectionIndex].SetActive(false);
        selectionIndex = index;
        models[selectionIndex].SetActive(true);
    }

	public void SavePlayer(){
		gameStats.Instance.playerIndex = selectionIndex;
	}
	
	

}
