// The scene that Unity's scene file would hold, built in code as level 0, with blank sprites.
using UnityEngine;

public static class Escena {

	/// <summary>
	/// Registers Construir as the loader of level 0 and loads it; Host.Load empties the scene
	/// first, so each call builds every object anew.
	/// </summary>
	public static void Abrir ()
	{
		Host.levels[0] = Construir;
		Host.Load (0);
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position,
	/// so x and y end up counted from padre; a sprite of ancho by alto comes only when ancho is
	/// above zero.
	/// </summary>
	static GameObject Objeto (string nombre, string tag, Transform padre, float x, float y, float ancho = 0, float alto = 0)
	{
		GameObject objeto = new GameObject (nombre);
		objeto.tag = tag;
		objeto.transform.parent = padre;
		objeto.transform.localPosition = new Vector3 (x, y);
		if (ancho > 0)
		{
			objeto.AddComponent<SpriteRenderer> ().bounds.size = new Vector3 (ancho, alto);
		}
		return objeto;
	}

	/// <summary>
	/// Builds the object, then Host.Prefab takes it and its children out of the scene, so nothing
	/// finds or runs it until a copy is instantiated.
	/// </summary>
	static GameObject Prefab (string nombre, string tag, float ancho, float alto)
	{
		return Host.Prefab (Objeto (nombre, tag, null, 0, 0, ancho, alto));
	}

	static void Caja (GameObject objeto, float ancho, float alto)
	{
		objeto.AddComponent<Collider2D> ().size = new Vector2 (ancho, alto);
	}

	/// <summary>
	/// A 4 by 3 house with a Game_Manager and a child Chimenea at its origin, boxed 4 wide and 0.5
	/// high.
	/// </summary>
	static GameObject Casa (float x)
	{
		GameObject casa = Objeto ("Casa", "Untagged", null, x, 0, 4, 3);
		casa.AddComponent<Game_Manager> ();
		Caja (Objeto ("Chimenea", "Chimenea", casa.transform, 0, 0), 4, 0.5f);
		return casa;
	}

	static void Construir ()
	{
		GameObject puntos = Prefab ("Puntos", "Untagged", 1, 1);

		GameObject regalo = Prefab ("Regalo", "Untagged", 0.5f, 0.5f);
		Caja (regalo, 0.5f, 0.5f);
		Regalo scriptRegalo = regalo.AddComponent<Regalo> ();
		scriptRegalo.puntosSprite = puntos;
		scriptRegalo.puntosDoblesSprite = Prefab ("PuntosDobles", "Untagged", 1, 1);
		scriptRegalo.explosionPrefab = Prefab ("Explosion", "Untagged", 2, 2);
		scriptRegalo.tiempo = 2;

		GameObject monumento = Prefab ("Monumento", "Monumento", 6, 3);
		Caja (monumento, 6, 1);
		monumento.AddComponent<Game_Manager> ();

		Game_Manager_Control control = Objeto ("GAME_MANAGER", "Untagged", null, 0, 0).AddComponent<Game_Manager_Control> ();
		control.estadoDeLaPartida = Game_Manager_Control.EstadoDeLaPartida.Menu;
		// The first entry is a house built in the scene and then pulled out as a prefab with its
		// chimney; the second is the monument.
		control.casas = new GameObject[] { Host.Prefab (Casa (0)), monumento };
		// Both bonuses share one name and differ only by tag.
		control.bonus = new GameObject[] { Prefab ("Bonus", "PuntosDobles", 1, 1), Prefab ("Bonus", "Velocidad", 1, 1) };
		control.pausaText = Objeto ("Pausa", "Untagged", null, 0, 0);
		control.pausaText.SetActive (false);
		control.logo = Objeto ("Logo", "Untagged", null, 0, 0);
		control.papaNoelCayendo = Prefab ("Papa Noel Cayendo", "Untagged", 1, 2);
		control.papaNoelCayendo.AddComponent<Rigidbody2D> ();
		control.playButton = new Texture2D ();
		control.quitButton = new Texture2D ();
		control.skinMenu = new GUISkin ();
		control.stylePuntos = new GUIStyle ();

		GameObject jugador = Objeto ("Jugador", "Player", null, 0, 0);
		Caja (jugador, 1, 3);
		GameObject trineo = Objeto ("Trineo", "Trineo", jugador.transform, 0, 0, 2, 1);
		Animator animatorTrineo = trineo.AddComponent<Animator> ();
		// The first transition that holds wins; with Direccion at 0 neither does and the stub
		// animator falls back to state 0.
		animatorTrineo.AddTransition ("Base Layer.Subir", a => a.GetFloat ("Direccion") > 0);
		animatorTrineo.AddTransition ("Base Layer.Bajar", a => a.GetFloat ("Direccion") < 0);
		GameObject papaNoel = Objeto ("Papa Noel", "Untagged", jugador.transform, 0, 1.5f, 1, 2);
		// Held at least 0.2 s once entered, ten frames of 0.02 s.
		papaNoel.AddComponent<Animator> ().AddTransition ("Base Layer.PosRepartir", a => a.GetBool ("Lanzar"), 0.2f);
		LanzarRegalo lanzarRegalo = papaNoel.AddComponent<LanzarRegalo> ();
		lanzarRegalo.prefabRegalo = regalo;
		lanzarRegalo.manoPapaNoel = Objeto ("Mano", "Untagged", papaNoel.transform, 0.5f, 0.5f).transform;
		Objeto ("Instanciador", "Instanciador", jugador.transform, 6, 0);
		Player player = jugador.AddComponent<Player> ();
		player.spriteTrineo = trineo;
		player.puntosSprite = puntos;
		player.blanco = new Material ();
		player.multiplicadorDeVelocidad = 1.0002f;

		Objeto ("Main Camera", "MainCamera", null, 0, 0).AddComponent<SmoothFollow> ();
		Objeto ("Fondos", "Untagged", null, 0, 0);
		Objeto ("Fondo", "Untagged", null, 0, 0, 8, 5).AddComponent<Fondo> ().objetoParent = "Fondos";
		// The only house left in the scene itself, at x 4.
		Casa (4);
	}
}
