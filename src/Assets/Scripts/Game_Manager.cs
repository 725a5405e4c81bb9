/*
 * Builds the scrolling row of houses and bonus pickups. At Start, each house reads the prefab
 * lists from the Game_Manager_Control on GAME_MANAGER and picks a random next house and bonus.
 * When the object tagged Instanciador passes this house during play, the house spawns the chosen
 * one just beyond itself and sometimes a bonus. It then schedules its own destruction and clears
 * Toca so it fires only once. Spacing and lifetime depend on whether this house and the chosen one
 * are tagged "Monumento".
 */
using UnityEngine;

public class Game_Manager : MonoBehaviour {

	GameObject[] casas;
	GameObject[] bonus;
	GameObject GameManagerObject;

	GameObject jugador;
	Transform objetoInstanciador;
	SpriteRenderer casaSprite;
	SpriteRenderer casaAInstanciarSprite;

	GameObject casaAInstanciar;
	GameObject bonusAInstanciar;

	int numBonus;



	bool Toca = true;
	
	private void Start () 
	{
		GameManagerObject = GameObject.Find ("GAME_MANAGER");
				transform.parent = GameManagerObject.transform;
				jugador = GameObject.FindWithTag ("Player");
				objetoInstanciador = GameObject.FindWithTag ("Instanciador").transform;

			// This is the first SpriteRenderer on this object or its children. Its bounds width
			// sets how far right the next house starts.
			casaSprite = gameObject.GetComponentInChildren<SpriteRenderer>();
		
		casas = GameManagerObject.GetComponent<Game_Manager_Control>().casas;
		
		bonus = GameManagerObject.GetComponent<Game_Manager_Control>().bonus;

	

			   // Random.Range with ints excludes the upper bound, so every index can be chosen. An
			   // empty casas or bonus array makes these lookups throw.
			   casaAInstanciar = casas [Random.Range (0, casas.Length)].gameObject;

		// The chosen prefab's sprite width is only used when that prefab is a monument, to leave
		// room for its full width.
		casaAInstanciarSprite = casaAInstanciar.GetComponentInChildren<SpriteRenderer>();

			bonusAInstanciar = bonus [Random.Range (0, bonus.Length)].gameObject;
	
	}



	
	private void Update () 
	{
		// Each branch first compares the Instanciador's x, not the player's. It also checks that
		// GAME_MANAGER reports Jugando and not finDelJuego, so nothing spawns in the menu or after
		// the end.
		if (objetoInstanciador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag != "Monumento" && transform.tag != "Monumento" && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().finDelJuego == false) 
				{

						// The next house is offset by this house's own width. A house at x=10 with
						// a sprite 4 wide puts the next one at x=14, at y 0.
						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
								// The lifetime is 25/velocidad, which is 12.5 s at velocidad 2.
								Destroy (gameObject, 25 / jugador.GetComponent<Player> ().velocidad);

								// Random.Range(0, 10) yields 0 to 9, so matching 5 is a one-in-ten
								// chance. A bonus also appears only while the player is in the
								// Normal state.
								numBonus = Random.Range (0, 10);
								if (numBonus == 5 && jugador.GetComponent<Player> ().estadosJugador == Player.EstadosJugador.Normal) {
					
										// The bonus always sits one width of this house to the
										// right, even in the monument branches.
										Instantiate (bonusAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
								}

						Toca = false;

				} 
		
		else if (objetoInstanciador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag == "Monumento" && transform.tag != "Monumento" &&  GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().finDelJuego == false) 
				{
					
						// When a monument comes next, the offset is the sum of both widths. A
						// house 4 wide followed by a monument 6 wide puts the monument at x+10.
						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + (casaAInstanciarSprite.bounds.size.x + casaSprite.bounds.size.x), 0, 0), Quaternion.identity);
								Destroy (gameObject, 25 / jugador.GetComponent<Player>().velocidad);

					numBonus = Random.Range (0, 10);
					
					if (numBonus == 5 && jugador.GetComponent<Player>().estadosJugador == Player.EstadosJugador.Normal) 
					{
						
						Instantiate (bonusAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
					}
					
						Toca = false;
				}
		
		else if (objetoInstanciador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag != "Monumento" && transform.tag == "Monumento" &&  GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().finDelJuego == false) 
				{

						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
								// A monument lives longer: 30/velocidad instead of 25/velocidad,
								// which is 15 s at velocidad 2.
								Destroy (gameObject, 30 / jugador.GetComponent<Player>().velocidad);

					numBonus = Random.Range (0, 10);
					
					if (numBonus == 5 && jugador.GetComponent<Player>().estadosJugador == Player.EstadosJugador.Normal) 
					{
						
						Instantiate (bonusAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
					}

						Toca = false;
				}

		else if (objetoInstanciador.position.x > transform.position.x && Toca == true && casaAInstanciar.tag == "Monumento" && transform.tag == "Monumento" &&  GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().finDelJuego == false)
				{
						// When both are monuments, the offset again adds the two widths, and the
						// lifetime uses the longer 30/velocidad.
						Instantiate (casaAInstanciar, new Vector3 (transform.position.x + (casaAInstanciarSprite.bounds.size.x + casaSprite.bounds.size.x), 0, 0), Quaternion.identity);
								Destroy (gameObject, 30 / jugador.GetComponent<Player>().velocidad);

					numBonus = Random.Range (0, 10);

					if (numBonus == 5 && jugador.GetComponent<Player>().estadosJugador == Player.EstadosJugador.Normal) 
					{
						
						Instantiate (bonusAInstanciar, new Vector3 (transform.position.x + casaSprite.bounds.size.x, 0, 0), Quaternion.identity);
					}

						Toca = false;

				}

	}
}
