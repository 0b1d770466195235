using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves settings and best scores per difficulty in PlayerPrefs.
/// </summary>
public class PlayerSettings : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	/*
	 * Guarda los cambios hechos en la pantalla Ajustes
	 * */
	public void guardarAjustes(){
		/* Guarda los ajustes en PlayerPrefs */
		PlayerPrefs.SetFloat("sonido_fondo", GameObject.Find("Slider_music").GetComponent<Slider>().value);
		PlayerPrefs.SetFloat("sonido_splash", GameObject.Find("Slider_sound").GetComponent<Slider>().value);
		// Difficulty is stored as the slider value: 0, 1 or 2.
		PlayerPrefs.SetFloat("dificultad", GameObject.Find("Slider_dificulty").GetComponent<Slider>().value);
	}

	/*
	 * Carga los ajustes del juego del jugador y los activa
	 * */
	public void cargarAjustes(){
		// Carga los ajustes
		float music = PlayerPrefs.GetFloat("sonido_fondo", 1);
		// Defaults of 1 mean music and sound start on when nothing has been saved yet.
		float sound = PlayerPrefs.GetFloat("sonido_splash", 1);
		float dificulty = PlayerPrefs.GetFloat("dificultad", 0);

		/* Comprueba que ajustes ha cambiado el jugador y activa el sonido sobre los que no ha cambiado */
		// Música
		if(music == 1)
		{
			// Music plays only when the saved value is exactly 1.
			GameObject.Find("Sonido_fondo").GetComponent<AudioSource>().Play();
		}
		else
		{
			GameObject.Find("Sonido_fondo").GetComponent<AudioSource>().Stop();
		}
		// Sonido
		if(sound == 1)
		{
			// Activa los ajustes
			// Animales
			GameObject.Find("Sonido_splash").GetComponent<AudioSource>().volume = 1;
			// Banana
			GameObject.Find("Sonido_lanzar").GetComponent<AudioSource>().volume = 1;
			// Monito
			GameObject.Find("Sonido_damage").GetComponent<AudioSource>().volume = 1;
		}
		else
		{
			// Desactiva los ajustes
			GameObject.Find("Sonido_splash").GetComponent<AudioSource>().volume = 0;
			GameObject.Find("Sonido_lanzar").GetComponent<AudioSource>().volume = 0;
			GameObject.Find("Sonido_damage").GetComponent<AudioSource>().volume = 0;
		}
		// Dificultad
		if(dificulty == 0)
		{
			// All three branches write the same value, so the label simply shows 0, 1 or 2.
			GameObject.Find("Dificultad").GetComponent<Text>().text = dificulty.ToString();
		}
		else if(dificulty == 1)
		{
			GameObject.Find("Dificultad").GetComponent<Text>().text = dificulty.ToString();
		}
		else
		{
			GameObject.Find("Dificultad").GetComponent<Text>().text = dificulty.ToString();
		}
	}

	/// <summary>
	/// Scores that were never saved show as 0.
	/// </summary>
	public void mostrarPuntuacion()
	{
		GameObject.Find("P_facil").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("dif_facil", 0).ToString();
		GameObject.Find("P_normal").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("dif_normal", 0).ToString();
		GameObject.Find("P_dificil").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("dif_dificil", 0).ToString();
	}

	/*
	 * Guarda la puntuacion máxima de cada nivel de dificultad
	 * */
	public void guardarPuntuacion(int puntuacion, int dificulty)
	{
		//maxima == puntuación máxima obtenida en uan dificultad
		int maxima = obtenerMaxima(dificulty);
		// A tie counts as a new best; for example, with a best of 12 and a score of 12, 12 is
		// saved and shown.
		if(maxima > puntuacion)
		{
			GameObject.Find("Maxima").GetComponent<Text>().text = "Mejor Puntuación";
			GameObject.Find("Total").GetComponent<Text>().text = maxima.ToString();
		}
		else
		{
			GameObject.Find("Maxima").GetComponent<Text>().text = "Nueva Puntuacion Máxima";
			guardarMaxima(dificulty, puntuacion);
			maxima = obtenerMaxima(dificulty);
			GameObject.Find("Total").GetComponent<Text>().text = maxima.ToString();
		}
	}

	/// <summary>
	/// Values other than 0 or 1 map to the hard key.
	/// </summary>
	private int obtenerMaxima(int n_dificultad)
	{
		int maxima; //Puntuación máxima obtenida

		if(n_dificultad == 0)
		{
			maxima = PlayerPrefs.GetInt("dif_facil", 0);
		}
		else if(n_dificultad == 1)
		{
			maxima = PlayerPrefs.GetInt("dif_normal", 0);
		}
		else
		{
			maxima = PlayerPrefs.GetInt("dif_dificil", 0);
		}

		return maxima;
	}

	/// <summary>
	/// Uses the same difficulty-to-key mapping as obtenerMaxima; keep the two in step.
	/// </summary>
	private void guardarMaxima(int dificultad, int puntaje)
	{
		if(dificultad == 0)
		{
			PlayerPrefs.SetInt("dif_facil", puntaje);
		}
		else if(dificultad == 1)
		{
			PlayerPrefs.SetInt("dif_normal", puntaje);
		}
		else
		{
			PlayerPrefs.SetInt("dif_dificil", puntaje);
		}
	}

	public void reestablecerPuntos()
	{
		PlayerPrefs.DeleteKey("dif_facil");
		PlayerPrefs.DeleteKey("dif_normal");
		PlayerPrefs.DeleteKey("dif_dificil");
		// Refreshes the labels so they show zero right after the reset.
		mostrarPuntuacion();
	}
}
