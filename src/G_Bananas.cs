/*
 * Creates one prefab picked at random from obj at this object's position each time Generar is
 * called.
 */
using UnityEngine;

public class G_Bananas : MonoBehaviour {
	public GameObject[] obj;
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	void Update()
	{
	}

	public void Generar()
	{
		Instantiate (obj [Random.Range (0, obj.Length)], transform.position, Quaternion.identity);
	}
}
