/*
 * In the scenes with build index 4 or 5, waits 125 seconds after start and then loads the scene at
 * build index 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class postCreditSceneManager : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		if(Application.loadedLevel == 5){
			
			StartCoroutine(Killermode());
		}
		if(Application.loadedLevel == 4){
			StartCoroutine(Killermode());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	IEnumerator Killermode(){
		yield return new WaitForSeconds(125f);
		Application.LoadLevel(3);
	}
}
