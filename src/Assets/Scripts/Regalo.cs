/*
 * Scores a thrown gift when it enters a trigger while falling. A chimney gives 10 points, or 20
 * while the player is in the Bonus state, and shows a short-lived score sprite. A monument gets an
 * explosion and is marked for sinking. Update then rotates and lowers that monument for tiempo
 * seconds and ends the game through the manager. Each trigger also picks the gift's sorting layer
 * by whether it is rising or falling.
 */
using UnityEngine;

public class Regalo : MonoBehaviour {
	
	public GameObject puntosSprite;
	public GameObject puntosDoblesSprite;
	public GameObject explosionPrefab;
	
	Game_Manager_Control gameManagerScript;
	GameObject objetoPuntos;
	GameObject objetoExplosion;
	public float tiempo = 3;
	bool hundirMonumento = false;
	GameObject monumento;

	void Start () {
		// Looked up by exact object name; it holds the score and ends the game.
		gameManagerScript = GameObject.Find("GAME_MANAGER").GetComponent<Game_Manager_Control>();
	}
	
	void Update () {
        if(hundirMonumento && tiempo>0){
           monumento.transform.Rotate(0,0,0.5f);
           monumento.transform.position = monumento.transform.position + new Vector3(0,-0.03f,0);
           tiempo -= Time.deltaTime;
           // With tiempo at 3, this fires once after about three seconds of sinking, because the
           // outer check then fails.
           if(tiempo <0){
           	  gameManagerScript.FinDelJuego();
           }
        }
        Destroy(this.gameObject, 5);
    } 
	
	void OnTriggerEnter2D(Collider2D other) {
        if (transform.rigidbody2D)
        {
            if (other.gameObject.tag == "Chimenea" && transform.rigidbody2D.velocity.y < 0 && 
                GameObject.FindWithTag("Player").GetComponent<Player>().estadosJugador != Player.EstadosJugador.Bonus)
            {
                Debug.Log("+ 10 puntos");
                // Removing the tag stops later gifts from scoring on the same chimney.
                other.tag = "Untagged";
                objetoPuntos = Instantiate(puntosSprite, other.transform.position, Quaternion.identity) as GameObject;
                objetoPuntos.transform.parent = other.transform;
                // Parented to the chimney, the sprite sits one unit above it and is removed just
                // under a second later.
                objetoPuntos.transform.localPosition = new Vector3(0, 1);
                Destroy(objetoPuntos, 0.98f);
                gameManagerScript.puntos = gameManagerScript.puntos + 10;
            }
            else if (other.gameObject.tag == "Chimenea" && transform.rigidbody2D.velocity.y < 0 &&
                GameObject.FindWithTag("Player").GetComponent<Player>().estadosJugador == Player.EstadosJugador.Bonus)
            {
                Debug.Log("+ 20 puntos");
                other.tag = "Untagged";
                objetoPuntos = Instantiate(puntosDoblesSprite, other.transform.position, Quaternion.identity) as GameObject;
                objetoPuntos.transform.parent = other.transform;
                objetoPuntos.transform.localPosition = new Vector3(0, 1);
                Destroy(objetoPuntos, 0.98f);
                gameManagerScript.puntos = gameManagerScript.puntos + 20;
            }
            else if (other.gameObject.tag == "Monumento" && transform.rigidbody2D.velocity.y < 0)
            {
                // The explosion uses the player's x and twice the gift's sprite height below zero:
                // a height of 0.5 gives y = -1.
                objetoExplosion = Instantiate(explosionPrefab, new Vector3(GameObject.FindWithTag("Player").transform.position.x, -1 * transform.GetComponent<SpriteRenderer>().bounds.size.y * 2), Quaternion.identity) as GameObject; 
                other.tag = "Untagged";
                monumento = other.gameObject;
                hundirMonumento = true;
                Destroy(objetoExplosion, 3.07f);
            }
			if(transform.rigidbody2D.velocity.y >= 0){
				Debug.Log("Subiendo");
				transform.GetComponent<SpriteRenderer>().sortingLayerName = "Regalo";
			}else{
				Debug.Log("Cambiar capa");
				transform.GetComponent<SpriteRenderer>().sortingLayerName = "RegaloLanzado";
			}
        }
    }
}
