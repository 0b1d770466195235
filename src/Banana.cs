using UnityEngine;
using UnityEngine.UI;

public class Banana : MonoBehaviour {
	private int puntuacion;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/*
	 * Colisión módelo enemigo
	 * */
	void OnTriggerEnter2D(Collider2D other){
		// Only a banana already renamed on launch scores, so the one waiting in the hand is
		// ignored; hits after game over score nothing.
		if(other.tag == "Enemigo" && gameObject.name.Equals("Banana(Clone)") == false && Camera.main.GetComponent<Scr_Game>().fin == false)
		{
			// Destruye el animal y la banana
			puntuacion = int.Parse(GameObject.Find("Score").GetComponentInChildren<Text>().text);
			puntuacion++;
			GameObject.Find("Score").GetComponentInChildren<Text>().text = puntuacion.ToString();
			GameObject.Find("Sonido_splash").GetComponent<AudioSource>().Play();
			// Frees one of the seven throw slots counted in Scr_Game.lanzadas.
			GameObject.Find("Main Camera").GetComponent<Scr_Game>().lanzadas --;
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
		/* Destruye banana al llegar a los limites de la cámara */
		else if(other.tag == "Limites")
		{
			// A banana leaving the play area also frees its throw slot.
			GameObject.Find("Main Camera").GetComponent<Scr_Game>().lanzadas --;
			Destroy(gameObject);
		}
	}
}
