/*
 * Drives player one's car by adding force from the Horizontal and Vertical axes each physics step,
 * and drops a mine behind it on right ctrl. Collisions are handled by tag. A boost pushes this car
 * forward and car2 back, and a Block slows it. Back and Mine cost a hit through Hudscript.Damage1.
 * The damaged flag blocks further hits until FixedUpdate has counted iframes down.
 */
using UnityEngine;

public class P1Control : MonoBehaviour {
	public float speed;
	public GameObject mines;
	public Rigidbody2D car2;
	private Rigidbody2D rb2d;
	public float boost;
	public float slow;
	// We need a seperate values so the damage isnt registered twice
	private bool damaged;
	public float iframes = 3;

	void Start () {
		rb2d = GetComponent<Rigidbody2D>();
	}

	void Update () {
		if (Input.GetKeyDown("right ctrl")){
			// Places the mine 0.7 units against transform.right, behind the car.
			Instantiate(mines, transform.position + transform.right *-.7f, Quaternion.identity);
		}
	}
	
	void FixedUpdate () {
		//speed and force
		float moveHori = Input.GetAxis ("Horizontal");
		float moveVert = Input.GetAxis ("Vertical");	
		
		Vector2 movement = new Vector2 (moveHori, moveVert);
		rb2d.AddForce(movement * speed);

		// Counts down the iframes
		if (damaged == true){
			// Inside FixedUpdate, deltaTime is the fixed step, so 3 seconds at 0.02 lasts 150
			// steps before the window resets to 3.
			iframes -= Time.deltaTime;
			if (iframes <= 0){
				damaged = false;
				iframes = 3;
			}
		}

	}

	void OnCollisionEnter2D(Collision2D collide){
		if(collide.gameObject.tag == "boost"){
			Destroy(collide.gameObject);
			rb2d.AddForce(transform.right * boost);
			// The other car gets two thirds of the boost in the opposite direction, e.g. boost 300
			// gives it -200.
			car2.AddForce(transform.right * -boost/1.5f);
		}
		else if(collide.gameObject.tag == "Block"){
			Destroy(collide.gameObject);
			// This one only gives the wall effect if the car did not take damage
			if (damaged == false){rb2d.AddForce(transform.right * slow);}
		}
		else if(collide.gameObject.tag == "Back"){
			// The forward push applies on every Back contact, and damage only outside the
			// invulnerable window.
			rb2d.AddForce(transform.right * boost * 1.2f);
			if (damaged == false){
				Hudscript.Damage1();
				damaged = true;
			}
		}
		else if(collide.gameObject.tag == "Mine"){
			Destroy(collide.gameObject);
			if (damaged == false){
				Hudscript.Damage1();
				damaged = true;
			}
		}
	}

	   void ResetPosition ()
    {
        rb2d.velocity = Vector2.zero;
        // Sets the position to (0,1), above player two's reset point.
        transform.position = Vector2.up;
    }
    /// <summary>
    /// Called by name from Hudscript's RESTART button.
    /// </summary>
    void RestartGame ()
    {
        ResetPosition ();
    }
}
