/*
 * Spawns the prefab at this object's position on a countdown. The first spawn comes after delay
 * seconds and later ones after a random wait between minInterval and maxInterval. The timer
 * freezes while GameControl reports stopped.
 */
using UnityEngine;

namespace pellerex {
public class SpawnWall : MonoBehaviour {
	public GameObject prefab;
	public float delay = 2f;
	public float minInterval = 0.5f;
	public float maxInterval = 3f;
	
	float counter;
	GameControl control;
	
	void Start() {
		counter = delay;
		control = GameControl.control;
	}
	
	void Update() {
		if (!control.stopped) {
			counter -= Time.deltaTime;
			if (counter <= 0) {
				Instantiate(prefab, transform.position, Quaternion.identity);
				counter = Random.Range(minInterval, maxInterval);
			}
		}
	}
}

}
