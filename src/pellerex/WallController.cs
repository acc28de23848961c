/*
 * Pushes the wall leftward at spawn, zeroes its horizontal speed when GameControl stops, and
 * destroys it once no camera sees it.
 */
using UnityEngine;

namespace pellerex {
public class WallController : MonoBehaviour {
	public float speed = 6.2f;
	public bool offScreenDestroy = true;
	
	void Start() {
		float mass = speed * rigidbody2D.mass;
		// An impulse of speed times mass changes x velocity by -speed, e.g. -6.2 units/s for any
		// mass.
		rigidbody2D.AddForce(Vector2.right * -mass, ForceMode2D.Impulse);

		GameControl.control.SetStopCallback(new GameControl.OnStop(OnStop));
	}
	
	void OnDestroy() {
		GameControl.control.RemoveStopCallback(new GameControl.OnStop(OnStop));
	}

	void OnStop() {
		Vector2 velocity = rigidbody2D.velocity;
		velocity.x = 0f;
		rigidbody2D.velocity = velocity;
	}
	
	void OnBecameInvisible() {
		if (offScreenDestroy) {
			Destroy(gameObject);
		}
	}
}

}
