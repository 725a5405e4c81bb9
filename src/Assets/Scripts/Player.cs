/*
 * Moves the sleigh right during play, applies bonus states, and reacts to chimneys. Each frame,
 * Update switches from Normal to Bonus or DobleVelocidad once the player passes a PuntosDobles or
 * Velocidad pickup. It then moves according to the state and counts down the bonus timer. Vertical
 * movement follows device tilt through the animator. Leaving a "Chimenea" trigger costs a life, or
 * scores 10 points in DobleVelocidad. That house is recorded as passed, then recoloured and
 * lowered every frame afterwards.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public GameObject spriteTrineo;
	public GameObject puntosSprite;
	public Material blanco;
	
	public float velocidad = 2f;
	public float axisHorizontal = 0;
	/// <summary>
	/// The multiplier applies on each Mover call, so speed compounds per frame. After 1000 frames
	/// at 2, speed is about 2.21.
	/// </summary>
	public float multiplicadorDeVelocidad = 1.0001f;
	AnimatorStateInfo stateInfo;
	int alturaID;
	bool casaPasada;
	GameObject casaTriggerExit;

	static int numAnimatorStateSubir = Animator.StringToHash ("Base Layer.Subir");
	static int numAnimatorStateBajar = Animator.StringToHash ("Base Layer.Bajar");

	Animator animator;
	SpriteRenderer trineoSprite;

	/// <summary>
	/// This is how long a bonus lasts, in seconds, before Update restores Normal.
	/// </summary>
	float tiempoBonificaciones = 15;

	bool dobleBonus;

	public EstadosJugador estadosJugador;

	
	private void Start () 
	{
		animator = GetComponentInChildren<Animator>();
		stateInfo = animator.GetCurrentAnimatorStateInfo (0);
		trineoSprite = gameObject.GetComponentInChildren<SpriteRenderer>();
	}

	public enum EstadosJugador
	{
		Normal,
		Bonus,
		DobleVelocidad
	}
	private void Update () 
	{
		if (GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando) 
		{
				bool BonusYaChequeado = false;

				GameObject bonusPuntosDobles = GameObject.FindWithTag ("PuntosDobles");
				GameObject bonusVelocidad = GameObject.FindWithTag ("Velocidad");
				

				if (bonusPuntosDobles || bonusVelocidad) 
				{
					if (BonusYaChequeado == false) 
					{
						// Only Normal can change state, so an active bonus is never replaced. If
						// both pickups are passed in the same frame, PuntosDobles wins, because
						// the Velocidad check then sees Bonus.
						if (GameObject.FindWithTag ("PuntosDobles")) 
						{
							if (transform.position.x > GameObject.FindWithTag ("PuntosDobles").transform.position.x && estadosJugador == EstadosJugador.Normal) 
							{
								Debug.Log ("BONUS");
								estadosJugador = EstadosJugador.Bonus;
							}
						}
						if (GameObject.FindWithTag ("Velocidad")) 
						{
							if (transform.position.x > GameObject.FindWithTag ("Velocidad").transform.position.x && estadosJugador == EstadosJugador.Normal) 
							{
								Debug.Log ("BONUS");
								estadosJugador = EstadosJugador.DobleVelocidad;
							}
						}

						BonusYaChequeado = true;
					}
				} else {
					BonusYaChequeado = false;
						}

			switch(estadosJugador)
			{
					case EstadosJugador.Normal:
							Mover ();
							BonusYaChequeado = false;
							break;
					case EstadosJugador.Bonus:
							Mover ();
							Bonus();
							// The pickup is removed after a short delay while the bonus itself
							// keeps running on the timer.
							Destroy (bonusPuntosDobles, 0.99f);
							break;
					case EstadosJugador.DobleVelocidad:
							MoverDobleVelocidad();
							Destroy (bonusVelocidad, 0.99f);
							break;
			}

			if (dobleBonus == true)
			{
				// In DobleVelocidad, MoverDobleVelocidad also decrements this timer. It therefore
				// drops twice per frame, and the speed bonus ends after about 7.5 s.
				tiempoBonificaciones -= Time.deltaTime;
						
				if (tiempoBonificaciones < 0)
				{
					estadosJugador = EstadosJugador.Normal;
					dobleBonus = false;
					tiempoBonificaciones = 15;
				}
			}

			
			MoverPorLaPantalla ();

			// casaPasada is never cleared and casaTriggerExit is only replaced on the next
			// chimney. The last house passed keeps sinking 0.05 units every frame.
			if (casaPasada == true && casaTriggerExit  && estadosJugador != EstadosJugador.DobleVelocidad) {
				casaTriggerExit.GetComponent<SpriteRenderer>().material = blanco;
				casaTriggerExit.transform.position -= new Vector3 (0, 0.05f, 0);
				Debug.Log ("Casa pasada");
			}
		
		}
	}

	private void Mover()
	{
		velocidad *= multiplicadorDeVelocidad;
		transform.position += new Vector3 (velocidad * Time.deltaTime, 0, 0);
	}
	private void MoverDobleVelocidad()
	{
		// The bonus speed is seven times the base speed without compounding: at velocidad 2, that
		// is 14 units per second.
		float velocidadBonus = velocidad * 7;
		tiempoBonificaciones -= Time.deltaTime;
		transform.position += new Vector3 (velocidadBonus * Time.deltaTime, 0, 0);
		dobleBonus = true;
	}

	private void Bonus()
	{
		dobleBonus = true;
	}

private void MoverPorLaPantalla ()
{

bool ejecutado  = false;

	// Tilting the device right gives a negative value, scaled by 1.5. The animator uses
	// "Direccion" to enter its Subir or Bajar state.
	axisHorizontal = - Input.acceleration.x * 1.5f;
	animator.SetFloat ("Direccion", axisHorizontal);
	stateInfo = animator.GetCurrentAnimatorStateInfo (0);
		

	
	if (stateInfo.nameHash == numAnimatorStateSubir && !ejecutado) 
	{
		// Each frame covers 2*deltaTime of the remaining distance toward a y equal to the sleigh
		// sprite's height. At 60 fps that is one thirtieth of the distance per frame.
		transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, spriteTrineo.GetComponent<SpriteRenderer>().bounds.size.y, 0), 2 * Time.deltaTime);
		alturaID++;
		axisHorizontal = 0;
		ejecutado = true;

	} 
	else if (stateInfo.nameHash == numAnimatorStateBajar && !ejecutado) 
	{
		transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x,  -spriteTrineo.GetComponent<SpriteRenderer>().bounds.size.y, 0), 2 * Time.deltaTime);
		alturaID --;
		axisHorizontal = 0;
		ejecutado = true;

	}
	else 
	{
	ejecutado = false;
	}
}
	
	private void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Chimenea") 
		{

			if (estadosJugador != EstadosJugador.DobleVelocidad)
			{
				GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().vidas--;
			}
			else
			{
				Debug.Log ("+ 10 puntos");
				// Untagging the chimney stops it from scoring or costing a life again.
				other.tag = "Untagged";
				GameObject puntos = Instantiate(puntosSprite, other.transform.position, Quaternion.identity) as GameObject;
                puntos.transform.parent = other.transform;
				puntos.transform.localPosition = new Vector3 (0, 1, 0);
				Destroy (puntos, 0.99f);
				
				GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().puntos = GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>(). puntos + 10;
			}
			// The house is the chimney's parent, so a chimney must be a child of a house.
			casaTriggerExit = other.transform.parent.gameObject;
			casaPasada = true;
			
		}
	}
}
