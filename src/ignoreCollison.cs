/*
 * Disables collisions between this object's collider and Car1's collider.
 */
using UnityEngine;

public class ignoreCollison : MonoBehaviour {

	public Transform Car1;
	public Transform Car2;

	void Start () {
		Physics2D.IgnoreCollision(Car1.GetComponent<Collider2D>(), GetComponent<Collider2D>());
	}
	
	void Update () {
	}
}
