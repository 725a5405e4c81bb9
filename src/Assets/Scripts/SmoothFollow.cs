using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public Transform jugador;

	// Use this for initialization
	void Start () {
		jugador = GameObject.FindWithTag("Trineo").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Only x tracks the sled; y stays 0 and z -10.
		transform.position = new Vector3(jugador.position.x, 0, -10);
	}
}
