// The Unity player's part: starts level 0, turns each typed command into input for its frames, and prints the game's state.
using System;
using System.Globalization;
using UnityEngine;

public static class Programa {

	/// <summary>
	/// Runs one command per input line until the game quits or input ends, printing the state after
	/// each.
	/// </summary>
	public static void Main ()
	{
		Escena.Abrir ();
		string linea;
		while (!Host.quit && (linea = Console.ReadLine ()) != null)
		{
			Console.WriteLine (Comando (linea));
		}
	}

	public static string Comando (string linea)
	{
		// Invariant culture, so float.Parse reads a dot and Estado prints one.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string[] partes = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string orden = partes.Length > 0 ? partes[0] : "";
		// wait n runs n frames, esc two (key down, then up), click one; tilt and anything else run
		// none and only report the state.
		int cuadros = orden == "wait" ? int.Parse (partes[1]) : orden == "esc" ? 2 : orden == "click" ? 1 : 0;
		if (orden == "click")
		{
			Input.mousePosition = new Vector3 (float.Parse (partes[1]), float.Parse (partes[2]));
		}
		else if (orden == "tilt")
		{
			Input.acceleration = new Vector3 (float.Parse (partes[1]), 0);
		}
		for (int i = 0; i < cuadros && !Host.quit; i++)
		{
			// Host.Frame clears the mouse and keys at its end, so they are set again before each
			// frame.
			Input.mouseDown = orden == "click";
			if (orden == "esc")
			{
				Input.keyDown = i == 0 ? KeyCode.Escape : KeyCode.None;
				Input.keyUp = i == 1 ? KeyCode.Escape : KeyCode.None;
			}
			Host.Frame ();
		}
		return Estado ();
	}

	/// <summary>
	/// Needs GAME_MANAGER and the Player to be active; gui lists the labels of the last OnGUI pass.
	/// </summary>
	static string Estado ()
	{
		Game_Manager_Control control = GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control> ();
		Player jugador = GameObject.FindWithTag ("Player").GetComponent<Player> ();
		Vector3 posicion = jugador.transform.position;
		return $"estado={control.estadoDeLaPartida} puntos={control.puntos} vidas={control.vidas} fin={control.finDelJuego} jugador={jugador.estadosJugador} x={posicion.x:F2} y={posicion.y:F2} pausa={control.pausaText.activeSelf} gui={string.Join ("|", Host.labels)}";
	}
}
