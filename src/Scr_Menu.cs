using UnityEngine;

/// <summary>
/// Button handlers that load each screen by its scene name.
/// </summary>
public class Scr_Menu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/*
	 * Pantalla Ajustes
	 * */
	public void pantallaAjustes(){
		// These scene names must match the scenes in the build settings.
		Application.LoadLevel("Ajustes");
	}
	
	/*
	 * Pantalla Acerca de
	 * */
	public void pantallaAcercade(){
		Application.LoadLevel("Acercade");
	}

	/*
	 * Pantalla Puntuacion
	 * */
	public void pantallaPuntuacion(){
		Application.LoadLevel("Puntuacion");
	}

	/*
	 * Pantalla Juego
	 * */
	public void pantallaJuego(){
		Application.LoadLevel("Game");
	}
}
