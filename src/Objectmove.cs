/*
 * Moves the object along x by movespeed every frame and destroys it when it collides with an
 * object tagged Back.
 */
using UnityEngine;

public class Objectmove : MonoBehaviour {
	public float movespeed = -0.05f;

	void Start () {
	
	}
	

	void Update () {
		transform.position = new Vector3(transform.position.x + movespeed,transform.position.y);
		
		transform.Translate(movespeed,0,0);
		
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.tag =="Back")
		{
			Destroy(gameObject);
		}
	}
}
