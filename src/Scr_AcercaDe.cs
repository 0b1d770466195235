using UnityEngine;

/// <summary>
/// Returns from the about screen to the menu.
/// </summary>
public class Scr_AcercaDe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void pantallaMenu(){
		Application.LoadLevel("Menu");
	}
}
