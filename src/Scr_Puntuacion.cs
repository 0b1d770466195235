using UnityEngine;

/// <summary>
/// Shows the best scores when the screen opens and lets the player reset them.
/// </summary>
public class Scr_Puntuacion : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		GetComponent<PlayerSettings>().mostrarPuntuacion();
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void pantallaMenu(){
		Application.LoadLevel("Menu");
	}

	/*Restablecer puntuaciones*/
	public void resetPoints()
	{
		GetComponent<PlayerSettings>().reestablecerPuntos();
	}
}
