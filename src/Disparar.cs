using UnityEngine;

/// <summary>
/// Has no behaviour; throwing is handled in Scr_Game.
/// </summary>
public class Disparar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
