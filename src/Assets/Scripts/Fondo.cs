/*
 * Tiles a background sprite endlessly. While the game is playing and not over, the tile waits
 * until the player passes its x. It then clones itself one sprite width further right and
 * schedules its own destruction. Toca stops it from spawning more than once.
 */
using UnityEngine;

public class Fondo : MonoBehaviour {

	
	public float alturaDelObjeto;
	public string objetoParent;
	
	Transform jugador;

	SpriteRenderer cielo;


	public bool Toca = true;

	private void Start () 
	{
		transform.parent = GameObject.Find (objetoParent).transform;
		jugador = GameObject.FindWithTag("Player").transform;
		cielo = gameObject.GetComponent<SpriteRenderer>();
	
	}
	

	
	
	private void Update () 
	{
		if (jugador.position.x > transform.position.x && Toca == true && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().finDelJuego == false) 
				{
						// The clone is made before Toca is cleared, so the copy starts with Toca
						// true and will spawn its own successor when the player reaches it.
						Instantiate (gameObject, new Vector3 (transform.position.x + cielo.bounds.size.x, alturaDelObjeto, 0), Quaternion.identity);
						// The lifetime shrinks as speed grows: at velocidad 2 the tile lives 12.5
						// s, and at 5 it lives 5 s.
						Destroy (gameObject, 25 / jugador.gameObject.GetComponent<Player>().velocidad);
						Toca = false;
				}


	}
}
