using UnityEngine;

/// <summary>
/// Sets each animal's fall speed from its prefab name.
/// </summary>
public class VelocidadEnemigo : MonoBehaviour {
	// Use this for initialization
	void Start () {
}

// Update is called once per frame
void Update () {
	
}

	/*Determina la velocidad de caída de cada enemigo*/
	public void Velocidad()
	{
		// These names include "(Clone)" because instances are compared by name; any other animal
		// falls at speed 7, the fastest.
		if(gameObject.name == "Leopardo(Clone)")
		{
			gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
		}
		else if(gameObject.name == "Jaguar(Clone)")
		{
			gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
		}
		else
		{
			gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -7);
		}
	}
}
