/*
 * Throws presents on click. Update records a left click made during unpaused play. FixedUpdate
 * consumes it by resetting the hand, setting the "Lanzar" animator bool and spawning a present
 * parented to the hand. While the animator is in PosRepartir, Lanzar detaches the present and
 * gives it physics. The newest present also shrinks every frame.
 */
using UnityEngine;

public class LanzarRegalo : MonoBehaviour {

	public GameObject prefabRegalo;
	public Transform manoPapaNoel;
	public float velocidad;

	public float reduccionEscala = 0.1f;

	
	Animator animator;
	AnimatorStateInfo stateInfo;
	Vector3 manoPapaNoelPos;

	static int numAnimatorState = Animator.StringToHash ("Base Layer.PosRepartir");
	
	GameObject regalo;
	bool clic;
	
	void Start () 
	{
		animator = GetComponent <Animator>();
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		manoPapaNoelPos = manoPapaNoel.localPosition;
	}

	private void Update()
	{
		ReducirEscala();
		// The flag passes the click from Update to FixedUpdate, so a click made between physics
		// steps is still handled once.
		if (Input.GetMouseButtonDown(0) && Time.timeScale > 0 && GameObject.Find ("GAME_MANAGER").GetComponent<Game_Manager_Control>().estadoDeLaPartida == Game_Manager_Control.EstadoDeLaPartida.Jugando) 
		{
			clic = true;
		}
	}
	
	private void FixedUpdate ()
	{
		if (clic) 
		{
			clic = false;
			ResetPos();
			animator.SetBool("Lanzar", true);
			regalo = Instantiate (prefabRegalo, manoPapaNoel.position, Quaternion.identity)as GameObject;
			regalo.transform.parent = manoPapaNoel;
		} 
		
		else 
		{
			animator.SetBool("Lanzar", false);
		}
		
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		if (stateInfo.nameHash == numAnimatorState) 
		{
			// This runs on every physics step spent in PosRepartir, not just once per throw.
			Lanzar ();
		}
	}
	
	private void Lanzar ()
	{
		regalo.transform.parent = null;
		
		// The first call adds a Rigidbody2D. Later calls in the same state find it and push
		// upward. The force is the mouse's screen y times half of this sprite's height.
		if (!regalo.GetComponent<Rigidbody2D>()) 
		{
			regalo.AddComponent<Rigidbody2D>();
		}
		
		else 
		{
			regalo.rigidbody2D.mass = 10;
			regalo.rigidbody2D.AddForce (Vector2.up * Input.mousePosition.y * (gameObject.GetComponent<SpriteRenderer>().bounds.size.y / 2));
		}
	}

	private void ResetPos()
	{
		manoPapaNoel.localPosition = manoPapaNoelPos;
	}

	private void ReducirEscala()
	{
		if (regalo)
		{
			// Scale drops linearly with time. At 0.1 per second, a present loses 0.5 of its scale
			// in 5 s.
			regalo.transform.localScale -= new Vector3 (reduccionEscala * Time.deltaTime, reduccionEscala * Time.deltaTime, 0);
		}
	}
	
}
