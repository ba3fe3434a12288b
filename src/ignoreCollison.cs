using UnityEngine;

public class ignoreCollison : MonoBehaviour {

	public Transform Car1;
	public Transform Car2;

	void Start () {
		Physics.IgnoreCollision(Car1.GetComponent<Collider>(), GetComponent<Collider>());
	}
	
	void Update () {
	}
}
