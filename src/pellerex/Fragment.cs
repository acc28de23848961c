/*
 * While a fragment touches a collider named Ground, pushes it with a force scaled by its mass,
 * both colliders' friction and gravity.
 */
using UnityEngine;
 namespace pellerex{
	public class Fragment : MonoBehaviour {
	
		public Vector3 constantVelocity = new Vector3(-6.2f, 0, 0);
		
		void OnCollisionStay2D (Collision2D colData) {
			EmulateFriction(colData);
		}
	
		void OnCollisionEnter2D (Collision2D colData) {
			EmulateFriction(colData);
		}
	
		private void EmulateFriction(Collision2D colData) {
			Collider2D collider = colData.collider;
			if(collider.name == "Ground") {
				Vector3 contactPoint = colData.contacts[0].point;
				float fric1 = collider2D.sharedMaterial.friction;
				float fric2 = collider.sharedMaterial.friction;
				float mass = rigidbody2D.mass;
			
				// With Physics2D.gravity.y negative, the force points opposite constantVelocity,
				// so the default (-6.2, 0, 0) pushes toward +x.
				Vector3 fric = constantVelocity * mass * fric1 * fric2 * Physics2D.gravity.y;
			
			
				rigidbody2D.AddForceAtPosition(fric, contactPoint);
			}
		}
	}
}
