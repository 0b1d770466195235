using UnityEngine;
using System.Collections;

public class Scr_Intro : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Applies saved settings in Awake, before the splash delay starts.
		GetComponent<PlayerSettings>().cargarAjustes();
	}
	
	void Start () {
		StartCoroutine("retrasoSplash");

	}
	
	// Update is called once per frame
	void Update () {

		
	}

	/*
	 * Retraso del Splash
	 * */
	IEnumerator retrasoSplash()
	{
		// Shows the splash for two seconds, then loads the menu.
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Menu");
	}
}
