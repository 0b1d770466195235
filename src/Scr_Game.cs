using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles throwing, pausing and game over for the game scene.
/// </summary>
public class Scr_Game : MonoBehaviour {
	public Animator monito;
	/// <summary>
	/// The number of bananas currently in flight; at most 7 at once.
	/// </summary>
	public int lanzadas;
	public bool fin;

	public string dificultad;

	public Sprite Play;
	public Sprite Pause;

	private Vector2 banana;
	private float speed = 9F;


	Vector3 invisible = new Vector3(0, -8000, 0);
	Vector3 visible = new Vector3(0, -80, 0);

	// Use this for initialization
	void Awake () {
		//Obtiene la dificultad actual desde el inicio
		dificultad = GameObject.Find("Dificultad").GetComponent<Text>().text;

		// Obtiene al mono
		monito = GameObject.Find("Monkey").GetComponent<Animator>();

		// Establece los fps a 60 
		Application.targetFrameRate = 60;

		// The first banana must exist before its position is read below.
		invocarBanana();
		// Ambas, Botones de GameOver y Pausa a su posición por defecto
		GameObject.Find("Pausa").gameObject.transform.localPosition = invisible;
		GameObject.Find("GameOver").gameObject.transform.localPosition = invisible;

		// obtiene el vector de posición inicial de la banana. Esto hace que no se inicie en el (0,0,0)
		banana = new Vector2(GameObject.Find("Banana(Clone)").gameObject.transform.position.x,GameObject.Find("Banana(Clone)").gameObject.transform.position.y);
	}

	void Start(){
		// Activa el juego
		Time.timeScale = 1;
	}

	void Update () {

		// Botón de lanzar la banana: Update ve cada toque una vez; en pausa no se lanza
		if(Input.GetMouseButtonDown(0) && lanzadas <7 && fin == false && Time.timeScale > 0){
			dispararBanana();
		}
	}

	void FixedUpdate () {
	}

	/*
	 * Método para lanzar la banana
	 * */
	void dispararBanana(){
		// Crea un rayo desde la posición de la pantalla tocada;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector2 rayCast, direccion;
		rayCast = new Vector2 (ray.origin.x,ray.origin.y);
		/* Comprueba que el toque no este fuera de los límites del juego */
		if (rayCast.y < 3.5 && rayCast.y > -2.5)
		{
			//Orientación que seguirá la banana 
			direccion = rayCast - banana;
			// Normalising keeps speed constant at 9 whatever the touch distance.
			direccion.Normalize();
			//Animación del mono
			monito.SetTrigger("Lanzar");
			// Aplica las fuerzas a direccion, velocidad para lanzar la banana hacia donde se toque la pantalla
			GameObject.Find("Banana(Clone)").GetComponent<Rigidbody2D>().velocity = direccion * speed;
			// Renaming marks it as launched, so the next Find gets the new banana and Banana
			// scores it.
			GameObject.Find("Banana(Clone)").gameObject.name = "Banana(Lanzada)";
			GameObject.Find("Sonido_lanzar").GetComponent<AudioSource>().Play();
			lanzadas ++;
			invocarBanana();
		}
	}

	public void pausarJuego()
	{
		// Si aun no ha terminado
		if (int.Parse(GameObject.Find("Daño").GetComponentInChildren<Text>().text) > 0)
		{

			// Si ya ha sido pausado, despausar
			if(Time.timeScale == 0)
			{
				GameObject.Find("Pausa").transform.localPosition = invisible;
				GameObject.Find("Btn_pausa").GetComponent<Image>().sprite = Pause;
				Time.timeScale = 1;
			}
			else
			{
				// Called here to pause by hand; it shares the same code path as going to the
				// background.
				OnApplicationPause();
			}
		}
	}
	/*
	 * Invoca la banana
	 * */
	private void invocarBanana ()
	{
		GameObject.Find ("G_Banana").GetComponent<G_Bananas> ().Generar ();
	}
	
	/*
	 * Menú principal
	 * */
	public void pantallaMenu(){
		Application.LoadLevel("Menu");
	}

	/*
	 * Reiniciar al nivel actual
	 * */
	public void reiniciarJuego(){
		// Time scale is reset because a restart from pause would otherwise stay frozen.
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
	}

	/*
	 * Pausar el juego al ir a background
	 * */
	void OnApplicationPause(){
		// Pauses on any pause callback while lives remain.
		if (int.Parse (GameObject.Find ("Daño").GetComponentInChildren<Text> ().text) > 0) {

			Time.timeScale = 0;
			GameObject.Find("Btn_pausa").GetComponent<Image>().sprite = Play;

			/* Botones Reanudar y Volver al menú de Pausa */
			GameObject.Find("Pausa").transform.localPosition = visible;
		}
	}
}
