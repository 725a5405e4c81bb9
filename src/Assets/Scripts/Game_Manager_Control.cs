/*
 * Holds the match state the other scripts read: lives, score, the house and bonus prefab lists,
 * Menu or Jugando, and finDelJuego. Update handles pausing with Escape and ends the game when
 * vidas reaches 0. It reloads the level five seconds after the end. OnGUI draws the score during
 * play, or the best score plus Play and Quit buttons in the menu. The best score is stored in
 * PlayerPrefs under "Puntos".
 */
using UnityEngine;

public class Game_Manager_Control : MonoBehaviour {
	
	public int vidas = 3;
	public GameObject[] casas;
	public GameObject[] bonus;
	public int puntos;
	
	/// <summary>
	/// This countdown in seconds starts only once finDelJuego is true, and ends in a scene reload.
	/// </summary>
	private float tiempo = 5f;
	
	public GameObject pausaText;
	public GUIStyle stylePuntos;
	
	private bool pausa;
	private GameObject jugador;
	public GameObject papaNoelCayendo;
	private GameObject papaNoel;
	public Texture2D playButton;
	public Texture2D quitButton;
	public GUISkin skinMenu;
	
	public GameObject logo;
	
	public bool finDelJuego;
	
	void Start()
	{
		jugador = GameObject.FindWithTag ("Player");
		papaNoel = GameObject.Find ("Papa Noel");
	}
	
	public EstadoDeLaPartida estadoDeLaPartida = EstadoDeLaPartida.Jugando;
	public void	 FinDelJuego()
	{
		Debug.Log ("¡Fin del juego!");

		// PlayerPrefs.GetInt returns 0 for a missing key, so the first positive score is always
		// saved.
		if (puntos > PlayerPrefs.GetInt("Puntos"))
		{
			PlayerPrefs.SetInt("Puntos", puntos);
		}
		// Zeroing the multiplier as well keeps Player.Mover, which multiplies velocidad by it,
		// from moving the sleigh again.
		jugador.GetComponent<Player>().velocidad = 0f;
		jugador.GetComponent<Player>().multiplicadorDeVelocidad = 0f;

		Destroy (papaNoel, 0f);


		// FinDelJuego runs every frame while vidas is 0. This check spawns the falling figure only
		// on the first call, because the flag is set at the end.
		if (finDelJuego == false) 
		{
			GameObject papaNoelCayendoInstaciado = Instantiate (papaNoelCayendo, jugador.transform.position, Quaternion.identity) as GameObject; 
			Destroy (papaNoelCayendoInstaciado, 3f);
		}
		GameObject.Find ("Trineo").GetComponent<Animator> ().enabled = false;
		finDelJuego = true;

	}
	
	public enum EstadoDeLaPartida
	{
		Menu,
		Jugando
	}
	
	private void Update()
	{
		if (estadoDeLaPartida == EstadoDeLaPartida.Jugando) 
		{
			logo.SetActive(false);
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				// Escape only sets the flag. Pausa then runs every frame until a left click clears
				// it.
				pausa = true;
			}
			
			if (pausa == true && finDelJuego == false) 
			{
				Pausa ();
			}
			else if (pausa == false && finDelJuego == false)
			{
				pausaText.SetActive(false);
				Time.timeScale = 1f;
			}
			
			if (vidas == 0) 
			{
				FinDelJuego ();
			}
			
			if (finDelJuego == true) 
			{
				tiempo -= Time.deltaTime;
				
				if (tiempo < 0) 
				{
					Debug.Log ("Restart");
					Application.LoadLevel (Application.loadedLevel);
				}
			}
		} 
		
		else if (estadoDeLaPartida == EstadoDeLaPartida.Menu) 
		{
			logo.SetActive(true);
		}
	}
	private void Pausa ()
	{
		pausaText.SetActive(true);
		
		// A timeScale of 0 freezes time-scaled movement. Update and OnGUI still run, so input is
		// still read while paused.
		Time.timeScale = 0f;
		
		if (Input.GetMouseButtonDown (0)) 
		{
			pausa = false;
		}
		
		// A second Escape while paused saves the best score and quits.
		if (Input.GetKeyDown (KeyCode.Escape) && pausa == true) 
		{
			Debug.Log ("Salir");

			if (puntos > PlayerPrefs.GetInt("Puntos"))
			{
				PlayerPrefs.SetInt("Puntos", puntos);
			}
			Application.Quit ();
		}
	}
	
	private void OnGUI()
	{
		GUI.skin = skinMenu;
		
		if (estadoDeLaPartida == EstadoDeLaPartida.Jugando) 
		{
			
			GUI.Label (new Rect(0, 0, Screen.width / 15, Screen.height / 15), puntos.ToString (), stylePuntos);
		}
		else if (estadoDeLaPartida == EstadoDeLaPartida.Menu) 
		{
			GUI.Label (new Rect(0, 0, Screen.width / 15, Screen.height / 15), PlayerPrefs.GetInt("Puntos").ToString (), stylePuntos);
			// The Play button is centred at half the width minus an eighth. On a 1920-pixel screen
			// that gives x=720 and a width of 640.
			if (GUI.Button (new Rect (Screen.width / 2 - (Screen.width / 8), Screen.height / 5f, Screen.width / 3, Screen.height / 3), playButton, "button"))
			{
				estadoDeLaPartida = EstadoDeLaPartida.Jugando;
			}
			if (GUI.Button (new Rect (Screen.width / 2 - (Screen.width / 8), Screen.height / 1.75f, Screen.width / 3, Screen.height / 3), quitButton, "button"))
			{
				Application.Quit ();
			}
		}
	}
}
