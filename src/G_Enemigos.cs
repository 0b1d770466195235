/*
 * Spawns enemies on a timer that reschedules itself: Start turns the difficulty string into the
 * number of obj prefabs allowed, and each Aleatorio call spawns one, gives it its fall speed and
 * retags it from Nuevo to Enemigo.
 */
using UnityEngine;

public class G_Enemigos : MonoBehaviour {
	public GameObject[] obj;
	private string dificultad;
	private int dif;

	public float tiempoMin = 1.0f;
	public float tiempoMax = 3.0f;

	// Use this for initialization
	void Start () {
		dificultad = Camera.main.GetComponent<Scr_Game>().dificultad;
		
		if(dificultad == "0")
		{
			dif = 1;
		}
		else if(dificultad == "1")
		{
			dif = 2;
		}
		else
		{
			dif = 3;
		}
		
		Generar();
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Generar () 
	{
		Invoke("Aleatorio", Random.Range(tiempoMin, tiempoMax));
	}
	
	void Aleatorio () {
		// The int upper bound of Random.Range is exclusive, so dif 2 picks obj[0] or obj[1].
		Instantiate(obj[Random.Range(0, dif)], transform.position, Quaternion.identity);
		Invoke("Aleatorio", Random.Range(tiempoMin, tiempoMax));
		GameObject enemigo = GameObject.FindWithTag("Nuevo");
		enemigo.GetComponent<VelocidadEnemigo>().Velocidad();
		enemigo.tag = "Enemigo";
	}
}
