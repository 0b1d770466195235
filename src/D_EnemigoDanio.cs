using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Removes a life when an animal reaches this trigger, and ends the game at zero.
/// </summary>
public class D_EnemigoDanio : MonoBehaviour {
	int zarpazos;
	Vector3 visible = new Vector3(0, -80, 0);
	// Use this for initialization
	void Start () {
		// Lives are read from the "Daño" label, so that text must hold a whole number.
		zarpazos = int.Parse(GameObject.Find("Daño").GetComponentInChildren<Text>().text);
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void OnTriggerEnter2D(Collider2D other){
		// Once lives hit zero, later animals are destroyed without further damage or sound.
		if(other.tag == "Enemigo" && zarpazos >= 1)
		{
			zarpazos --;
			GameObject.Find("Daño").GetComponentInChildren<Text>().text = zarpazos.ToString();
			GameObject.Find("Sonido_damage").GetComponent<AudioSource>().Play();


			if(zarpazos == 0)
			{
				// Setting fin stops both throwing and scoring.
				Camera.main.GetComponent<Scr_Game>().fin = true;
				int n_dificultad = int.Parse(GameObject.Find("Dificultad").GetComponent<Text>().text);
				int puntuacion =  int.Parse(GameObject.Find("Puntos").GetComponent<Text>().text);

				// Botones Reiniciar y Menú de GameOver
				GameObject.Find("GameOver").transform.localPosition = visible;

				// Retraso para la visualización del GameOver
				StartCoroutine("retrasoGameOver");

				// Guardar Puntuacion máxima
				Camera.main.GetComponent<PlayerSettings>().guardarPuntuacion(puntuacion, n_dificultad);
			}
		}
		// Every object entering this trigger is destroyed, not only animals.
		Destroy(other.gameObject);
	}

	/*
		 * Retraso en GameOver, para poder visualizar la puntuacion
		 * */
	IEnumerator retrasoGameOver()
	{
		// Buttons are looked up before the wait; the two-second delay leaves the final score
		// visible first.
		GameObject backButton = GameObject.FindGameObjectWithTag("BackFin");
		GameObject retryButton = GameObject.Find("Btn_retry");
		yield return new WaitForSeconds(2);
		backButton.GetComponent<RectTransform>().localPosition = new Vector2(-200, -200);
		retryButton.GetComponent<RectTransform>().localPosition = new Vector2(200, -200);
		}
}
