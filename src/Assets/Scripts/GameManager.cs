/*
 * Spawns houses in a chain. Each instance picks a random prefab at Start. When the player passes
 * this object's x, it places that prefab to the right and destroys itself 18 s later. The gap
 * depends on whether this object and the chosen prefab are tagged "Monumento". The case taken is
 * stored in tiposDeInstancia and logged every frame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject[] casas;
	/// <summary>
	/// This divides the screen width in pixels to give one spacing step. With a width of 1920 and
	/// pantallaDividida 4, each step is 480 units.
	/// </summary>
	public float pantallaDividida;
	
	GameObject casaAInstanciar;
	Transform jugador;

	

	public bool Toca = true;
	
	private void Start () 
	{
		transform.parent = GameObject.Find ("GAME_MANAGER").transform;
		jugador = GameObject.FindWithTag("Player").transform;
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to
		// Length-1 can be chosen. An empty casas array makes the index access throw.
		casaAInstanciar = casas[Random.Range (0, casas.Length)].gameObject;
		Debug.Log (casaAInstanciar.name);
	}

	private TiposDeInstancia tiposDeInstancia;
	public enum TiposDeInstancia
	{
		CasaInstanciaCasa,
		CasaInstanciaMonumento,
		MonumentoInstanciaCasa,
		MonumentoInstanciaMonumento


	}


	private void Update () 
	{
		// The four branches differ only in the two tag tests. Toca is cleared in each one, so a
		// single spawn happens per instance.
		if (jugador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag != "Monumento" && transform.tag != "Monumento") 
				{

						// Two houses use one step. A monument on either side uses two steps, and
						// monument after monument uses three. With a step of 480 at x=100, the
						// next house goes to x=580.
						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + Screen.width / pantallaDividida, 0, 0), Quaternion.identity);
						Destroy (gameObject, 18);
						Toca = false;
						tiposDeInstancia = TiposDeInstancia.CasaInstanciaCasa;

				} 
		
		else if (jugador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag == "Monumento" && transform.tag != "Monumento") 
				{
					
						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + (Screen.width / pantallaDividida) * 2, 0, 0), Quaternion.identity);
						Destroy (gameObject, 18);
						Toca = false;
						tiposDeInstancia = TiposDeInstancia.CasaInstanciaMonumento;
				}

		else if (jugador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag != "Monumento" && transform.tag == "Monumento") 
				{

						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + (Screen.width / pantallaDividida) * 2, 0, 0), Quaternion.identity);
						Destroy (gameObject, 18);
						Toca = false;
						tiposDeInstancia = TiposDeInstancia.MonumentoInstanciaCasa;
				}

		else if (jugador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag == "Monumento" && transform.tag == "Monumento") 
				{

						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + (Screen.width / pantallaDividida) * 3, 0, 0), Quaternion.identity);
						Destroy (gameObject, 18);
						Toca = false;
						tiposDeInstancia = TiposDeInstancia.MonumentoInstanciaMonumento;
				}

		// This logs every frame, even before any spawn, when tiposDeInstancia still holds its
		// default first value.
		Debug.Log (tiposDeInstancia.ToString ());

		switch(tiposDeInstancia)
				{
					case TiposDeInstancia.CasaInstanciaCasa:
							break;

					case TiposDeInstancia.CasaInstanciaMonumento:
							break;

					case TiposDeInstancia.MonumentoInstanciaCasa:
							break;

					case TiposDeInstancia.MonumentoInstanciaMonumento:
							break;
				}

	}
}
