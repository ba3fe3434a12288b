/*
 * Starts two self-rescheduling loops after 5 seconds that place boosts and blocks at x=7 and a
 * random y within ±4.5.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject boost;
	public GameObject block;
	void Start () {
		Invoke("spawn",5f);
		Invoke("spawnBlock",5f);
	}

	void spawn(){
		Vector2 posi = new Vector2 (7, Random.Range(-4.5f,4.5f));
		Instantiate(boost, posi, Quaternion.identity);
		// Integer arguments give whole-second delays of 0 to 4, with the maximum excluded.
		float timer = Random.Range(0,5);
		Invoke("spawn",timer);
	}
	void spawnBlock(){
		Vector2 posi = new Vector2 (7, Random.Range(-4.5f, 4.5f));
		Instantiate(block, posi, Quaternion.identity);
		float timer = Random.Range(0,4);
		Invoke("spawnBlock",timer);
	}
}
