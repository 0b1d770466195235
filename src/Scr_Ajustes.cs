/*
 * Runs the settings screen. Start sets the three sliders and their labels from the Dificultad text
 * and the current audio state. Each button handler toggles or cycles its own slider and applies
 * the change right away. pantallaMenu saves the slider values through PlayerSettings before
 * loading Menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scr_Ajustes : MonoBehaviour {
	public Slider music;
	public Slider sound;
	public Slider dific;
	private int dificulty;
	// Use this for initialization
	void Start () {
		
		// Obtiene la dificultad actual
		dificulty = int.Parse(GameObject.Find("Dificultad").GetComponent<Text>().text);

		// Comprueba el sonido de la música
		if(GameObject.Find("Sonido_fondo").GetComponent<AudioSource>().isPlaying == false)
		{
			music.GetComponentInChildren<Text>().text = "Off";
			music.value = 0;
		}

		// Comprueba el sonido de los sonidos
		if(GameObject.Find("Sonido_splash").GetComponent<AudioSource>().volume == 0)
		{
			sound.GetComponentInChildren<Text>().text = "Off";
			sound.value = 0;
		}

		// Comprueba la dificultad
		if(dificulty == 1)
		{
			dific.GetComponentInChildren<Text>().text = "Normal";
			dific.value = 1;
		}
		if(dificulty == 2)
		{
			dific.GetComponentInChildren<Text>().text = "Difícil";
			dific.value = 2;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	/*
	 * Guarda los cambios hechos en la pantalla de Ajustes
	 * */
	public void pantallaMenu(){
		GetComponent<PlayerSettings>().guardarAjustes();
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// The slider value works as a two-state flag: 0 means off, and any other value is treated as
	/// on and switched off.
	/// </summary>
	public void musica(){
		if(music.value == 0)
		{
			music.value = 1;
			music.GetComponentInChildren<Text>().text = "On";
			GameObject.Find("Sonido_fondo").GetComponent<AudioSource>().Play();
		}
		else
		{
			music.value = 0;
			music.GetComponentInChildren<Text>().text = "Off";
			GameObject.Find("Sonido_fondo").GetComponent<AudioSource>().Stop();
		}
	}

	/* 
	 * Activa o desactiva los sonidos del juego
	 * */
	public void sonido(){
		// Gathers every object tagged Sonidos so their volumes change together; after unmuting,
		// Sonido_splash is also played.
		GameObject[] sonidos = GameObject.FindGameObjectsWithTag("Sonidos");

		if(sound.value == 0)
		{
			sound.value = 1;
			sound.GetComponentInChildren<Text>().text = "On";
			foreach(GameObject g in sonidos)
			{
				g.GetComponent<AudioSource>().volume = 1;
			}
			GameObject.Find("Sonido_splash").GetComponent<AudioSource>().Play();
		}
		else
		{
			sound.value = 0;
			sound.GetComponentInChildren<Text>().text = "Off";
			foreach(GameObject g in sonidos)
			{
				g.GetComponent<AudioSource>().volume = 0;
			}
		}
	}

	public void dificultad(){
	
		// Cycles the value 0 → 1 → 2 → 0; for example, at value 2 the else branch resets it to 0,
		// labelled Fácil.
		if(dific.value < 2)
		{
			dific.value += 1;
			if(dific.value == 1)
			{
				dificulty = 5;
				dific.GetComponentInChildren<Text>().text = "Normal";
			}
			else
			{
				dificulty = 3;
				dific.GetComponentInChildren<Text>().text = "Difícil";
			}
		}
		else
		{
			dific.value = 0;
			dificulty = 10;
			dific.GetComponentInChildren<Text>().text = "Fácil";
		}
		// Writes the new slider value (0, 1 or 2) back into the Dificultad text, which Start
		// parses here and Scr_Game reads as its difficulty string.
		GameObject.Find("Dificultad").GetComponent<Text>().text = dific.value.ToString();
	}
}
