// What the game does, played from the start through the scene that example/ builds, as a player types it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test drives the one static Host scene and the PlayerPrefs file, hence the assembly-wide
/// switch-off of parallel runs; each starts with Abrir.
/// </summary>
public class Juego {

	static GameObject Jugador => GameObject.FindWithTag ("Player");
	static Game_Manager_Control Control => GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control> ();
	static float X => Jugador.transform.position.x;

	static string Jugar (string orden) => Programa.Comando (orden);

	// A fresh start of the program, with a known record and seed; the Play button is clicked unless asked not to.
	static void Abrir (int semilla = 0, int record = 0, bool jugar = true)
	{
		// Host.Load clears only the scene's own lists, so the saved record, the random seed,
		// timeScale, tilt and the quit flag are reset here before the scene is built.
		PlayerPrefs.SetInt ("Puntos", record);
		Random.InitState (semilla);
		Time.timeScale = 1;
		Input.acceleration = new Vector3 ();
		Host.quit = false;
		Escena.Abrir ();
		if (jugar)
		{
			// The middle of the 800 by 480 screen; GUI.Button flips y against Screen.height, so
			// 240 stays 240.
			Jugar ("click 400 240");
		}
	}

	// Flies on until the sleigh is past x, then types the order: a click throws a gift.
	static string Hasta (float x, string orden = "click 400 240")
	{
		// Capped at 5000 frames so a run that never reaches x still ends.
		for (int i = 0; i < 5000 && X < x; i++)
		{
			Jugar ("wait 1");
		}
		return Jugar (orden);
	}

	/// <summary>
	/// Only objects in the scene, so prefabs are left out; a missing component reads as false.
	/// </summary>
	static List<GameObject> Con<T> () where T : Component => Host.scene.Where (o => o.GetComponent<T> ()).ToList ();

	[Fact]
	public void ElMenuMuestraElRecordYSusBotonesJueganOSalen ()
	{
		Abrir (record: 7, jugar: false);
		Assert.Equal ("estado=Menu puntos=0 vidas=3 fin=False jugador=Normal x=0.00 y=0.00 pausa=False gui=7", Jugar ("wait 5"));
		Assert.True (Control.logo.activeSelf);
		Assert.Single (Con<Fondo> ());
		Assert.Single (Con<Game_Manager> ());
		Jugar ("click 400 240");
		Assert.Contains ("estado=Jugando", Jugar ("wait 50"));
		Assert.True (X > 1.9f);
		Assert.False (Control.logo.activeSelf);
		Abrir (jugar: false);
		Jugar ("click 400 100");
		Assert.True (Host.quit);
	}

	[Fact]
	public void ElTrineoAceleraYSubeOBajaConLaInclinacion ()
	{
		Abrir ();
		Jugar ("wait 50");
		float x = X;
		Jugar ("wait 50");
		// The second 50 frames cover more ground than the first, so the sleigh speeds up.
		Assert.True (X - x > x);
		Jugar ("tilt -1");
		Jugar ("wait 50");
		Assert.True (Jugador.transform.position.y > 0.5f);
		Jugar ("tilt 1");
		Jugar ("wait 50");
		Assert.True (Jugador.transform.position.y < -0.5f);
		Jugar ("tilt 0");
		// Field 6 of the state line is y=...; with no tilt it is the same twenty frames later.
		string y = Jugar ("wait 1").Split (' ')[6];
		Assert.Contains (y, Jugar ("wait 20"));
	}

	[Fact]
	public void LaCamaraSigueAlTrineo ()
	{
		Abrir ();
		Jugar ("wait 30");
		Vector3 camara = GameObject.Find ("Main Camera").transform.position;
		Assert.Equal (X, camara.x);
		Assert.True (camara.x > 1);
		Assert.Equal (-10, camara.z);
	}

	[Fact]
	public void ElFondoSeRepiteDelanteYLasPiezasPasadasSeVan ()
	{
		Abrir (12);
		Jugar ("wait 5");
		List<GameObject> fondos = Con<Fondo> ();
		// Two pieces, at 0 and one sprite width (8) further, both under Fondos.
		Assert.Equal (new[] { 0f, 8f }, fondos.Select (f => f.transform.position.x));
		Assert.All (fondos, f => Assert.Equal ("Fondos", f.transform.parent.gameObject.name));
		Jugar ("wait 620");
		Assert.False (fondos[0]);
		Assert.True (fondos[1]);
	}

	[Fact]
	public void LaCalleColocaCadaCasaTrasLaPasadaYQuitaLasViejas ()
	{
		Abrir (12);
		GameObject primera = Con<Game_Manager> ()[0];
		Jugar ("wait 400");
		// With seed 12, four Game_Manager objects stand at x 4, 14, 20 and 24 after 400 frames,
		// the second being the monument.
		Assert.Equal (new[] { 4f, 14f, 20f, 24f }, Con<Game_Manager> ().Select (c => c.transform.position.x));
		Assert.Equal ("Monumento", Con<Game_Manager> ()[1].tag);
		Jugar ("wait 230");
		Assert.False (primera);
	}

	[Fact]
	public void UnaDeCadaDiezCasasTraeUnBonusSoloSiElJugadorEstaNormal ()
	{
		Abrir (16);
		Jugar ("wait 60");
		// Seed 16 brings a double-points bonus at x 12 within 60 frames of play.
		Assert.Equal (12, GameObject.FindWithTag ("PuntosDobles").transform.position.x);
		Abrir (16, jugar: false);
		// Same seed, but the player already in Bonus: no bonus appears.
		Jugador.GetComponent<Player> ().estadosJugador = Player.EstadosJugador.Bonus;
		Jugar ("click 400 240");
		Jugar ("wait 60");
		Assert.Null (GameObject.FindWithTag ("PuntosDobles"));
	}

	[Fact]
	public void UnClicLanzaUnRegaloQueSubeCaeYMenguaYSeVaALosCincoSegundos ()
	{
		Abrir (jugar: false);
		Jugar ("click 10 10");
		Jugar ("click 400 240");
		Jugar ("wait 1");
		Assert.Empty (Con<Regalo> ());
		Hasta (8, "click 400 400");
		Jugar ("wait 1");
		// One frame after the click the gift hangs from Mano; one frame more and it is free of its
		// parent while Papa Noel is in PosRepartir.
		GameObject regalo = Con<Regalo> ().Single ();
		Assert.Equal ("Mano", regalo.transform.parent.gameObject.name);
		Jugar ("wait 1");
		Assert.Equal (Animator.StringToHash ("Base Layer.PosRepartir"), GameObject.Find ("Papa Noel").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).nameHash);
		Assert.Null (regalo.transform.parent);
		Jugar ("wait 5");
		Assert.True (regalo.rigidbody2D.velocity.y > 0);
		Jugar ("wait 40");
		Assert.True (regalo.rigidbody2D.velocity.y < 0);
		Assert.True (regalo.transform.localScale.x < 1);
		// 257 frames of 0.02 s, 5.14 s, after the click the gift is gone, having scored nothing.
		Assert.Contains ("puntos=0 ", Jugar ("wait 210"));
		Assert.False (regalo);
	}

	[Fact]
	public void UnClicMasAltoLanzaMasAlto ()
	{
		float[] alturas = new[] { 100, 400 }.Select (y =>
		{
			Abrir ();
			Jugar ($"click 400 {y}");
			Jugar ("wait 10");
			return Con<Regalo> ().Single ().transform.position.y;
		}).ToArray ();
		Assert.True (alturas[1] > alturas[0]);
	}

	[Fact]
	public void UnRegaloEnLaChimeneaSumaDiezYEsaCasaYaNoQuitaVida ()
	{
		Abrir ();
		// Fetched before scoring, since a scored chimney loses its tag.
		GameObject chimenea = GameObject.FindWithTag ("Chimenea");
		Hasta (3);
		// Splitting at " x=" drops the position and GUI parts, so the assertion ends at the
		// player's state.
		Assert.EndsWith ("puntos=10 vidas=3 fin=False jugador=Normal", Jugar ("wait 60").Split (" x=")[0]);
		Assert.EndsWith ("gui=10", Jugar ("wait 1"));
		Assert.Equal ("Untagged", chimenea.tag);
		Assert.Equal (new Vector3 (0, 1), GameObject.Find ("Puntos").transform.localPosition);
		// Passing the house at x 4 leaves the lives at 3.
		Assert.Contains ("vidas=3 ", Hasta (7, "wait 1"));
	}

	[Fact]
	public void UnRegaloSobreUnMonumentoLoHundeYTerminaElJuego ()
	{
		Abrir (12);
		Jugar ("wait 1");
		GameObject monumento = GameObject.FindWithTag ("Monumento");
		Hasta (12.5f);
		// The gift on the monument sets off an Explosion, tilts and sinks it, and the game ends
		// within the next 100 frames.
		Assert.Contains ("fin=False", Jugar ("wait 60"));
		Assert.NotNull (GameObject.Find ("Explosion"));
		Assert.True (monumento.transform.eulerAngles.z > 0);
		Assert.True (monumento.transform.position.y < 0);
		Assert.Contains ("fin=True", Jugar ("wait 100"));
	}

	[Fact]
	public void PasarUnaChimeneaSinRegaloQuitaUnaVidaYHundeLaCasaEnBlanco ()
	{
		Abrir ();
		GameObject casa = Con<Game_Manager> ()[0];
		// Reaching x 6.6 without a throw past the house at 4 costs a life; that house turns to the
		// player's blanco material and sinks.
		Assert.Contains ("vidas=2 ", Hasta (6.6f, "wait 10"));
		Assert.Same (Jugador.GetComponent<Player> ().blanco, casa.GetComponent<SpriteRenderer> ().material);
		Assert.True (casa.transform.position.y < 0);
	}

	[Fact]
	public void ElBonusDePuntosDoblesDaVeintePorRegaloDuranteQuinceSegundos ()
	{
		Abrir (16);
		// Ample lives so the long run cannot end the game.
		Control.vidas = 99;
		Hasta (12, "wait 1");
		Assert.Contains ("jugador=Bonus", Jugar ("wait 250"));
		Jugar ("click 400 240");
		Assert.Contains ("puntos=20 ", Jugar ("wait 60"));
		Assert.Equal (new Vector3 (0, 1), GameObject.Find ("PuntosDobles").transform.localPosition);
		// Counting from the end of the 250-frame wait, Bonus still holds 471 frames on and is gone
		// 30 later.
		Assert.Contains ("jugador=Bonus", Jugar ("wait 410"));
		Assert.Contains ("jugador=Normal", Jugar ("wait 30"));
	}

	[Fact]
	public void ElBonusDeVelocidadVaSieteVecesMasRapidoYCadaChimeneaSumaDiez ()
	{
		Abrir (14);
		Hasta (8, "wait 1");
		// By x 8 with seed 14 the player has the speed bonus and two lives.
		Assert.Contains ("vidas=2 fin=False jugador=DobleVelocidad", Jugar ("wait 1"));
		float x = X;
		Jugar ("wait 50");
		Assert.InRange (X - x, 6.9f * Jugador.GetComponent<Player> ().velocidad, 7.1f * Jugador.GetComponent<Player> ().velocidad);
		Assert.Contains ("puntos=10 vidas=2 ", Jugar ("wait 1"));
		Assert.Equal (new Vector3 (0, 1), GameObject.Find ("Puntos").transform.localPosition);
		Assert.Contains ("vidas=2 fin=False jugador=Normal", Jugar ("wait 350"));
		Assert.True (Control.puntos > 50);
	}

	[Fact]
	public void EscapePausaUnClicSigueYEscapeEnPausaGuardaElRecordYSale ()
	{
		Abrir (record: 5, jugar: false);
		Assert.Contains ("estado=Menu puntos=0 vidas=3 fin=False jugador=Normal x=0.00 y=0.00 pausa=False", Jugar ("esc"));
		Jugar ("click 400 240");
		Hasta (3);
		Jugar ("wait 60");
		Assert.Contains ("puntos=10 ", Jugar ("esc"));
		float x = X;
		Assert.Contains ("pausa=True", Jugar ("wait 20"));
		Assert.Equal (x, X);
		int regalos = Con<Regalo> ().Count;
		Jugar ("click 400 240");
		Assert.Contains ("pausa=False", Jugar ("wait 5"));
		Assert.True (X > x);
		Assert.Equal (regalos, Con<Regalo> ().Count);
		// The first Escape pauses again; the second, in pause, saves the record of 10 and quits.
		Jugar ("esc");
		Jugar ("esc");
		Assert.True (Host.quit);
		Assert.Equal (10, PlayerPrefs.GetInt ("Puntos"));
	}

	[Theory]
	[InlineData (5, 10)]
	[InlineData (50, 50)]
	public void SinVidasElJuegoTerminaGuardaElRecordSiSeSuperaYVuelveAlMenu (int record, int esperado)
	{
		// A record of 5 is beaten and replaced by 10; one of 50 stands.
		Abrir (3, record);
		Hasta (3);
		for (int i = 0; i < 100 && !Control.finDelJuego; i++)
		{
			Jugar ("wait 10");
		}
		Assert.Contains ("puntos=10 vidas=0 fin=True", Jugar ("wait 1"));
		Assert.Equal (esperado, PlayerPrefs.GetInt ("Puntos"));
		// At the end the sleigh stops, Papa Noel is no longer found, the sleigh's animator is off
		// and the falling figure drops under gravity.
		Assert.Equal (0, Jugador.GetComponent<Player> ().velocidad);
		Assert.Null (GameObject.Find ("Papa Noel"));
		Assert.False (GameObject.Find ("Trineo").GetComponent<Animator> ().enabled);
		GameObject cayendo = GameObject.Find ("Papa Noel Cayendo");
		float y = cayendo.transform.position.y;
		Jugar ("wait 10");
		Assert.True (cayendo.transform.position.y < y);
		Jugar ("wait 150");
		// 150 frames later the falling figure is gone, and 100 after that the menu is back with
		// the record as its label.
		Assert.False (cayendo);
		Assert.Equal ("estado=Menu puntos=0 vidas=3 fin=False jugador=Normal x=0.00 y=0.00 pausa=False gui=" + esperado, Jugar ("wait 100"));
	}
}
