using UnityEngine;

/// <summary>
/// Keeps its object alive across scene loads.
/// </summary>
public class ObjetoInmortal : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		//Se ejecuta al inicializar el objeto
		void Awake()
		{
			//Evitar la destrucción del objeto al cambiar de nivel
			DontDestroyOnLoad(this);
		}
}
