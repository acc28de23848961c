/*
 * Reports whether this object's trigger overlaps any collider tagged Enemy, by counting Enemy
 * enters minus exits.
 */
using UnityEngine;

namespace pellerex
{
  public	class Detector : MonoBehaviour {

		public bool colliding {
			get {
				return pColliding != 0;
			}
		}
	
		private int pColliding;

		// Use this for initialization
		void Start () {
			pColliding = 0;
		}
	
		void OnTriggerEnter2D (Collider2D other) {
			if(other.tag == "Enemy") {
				pColliding ++;
			}
		}
	
		void OnTriggerExit2D (Collider2D other) {
			if(other.tag == "Enemy") {
				pColliding --;
			}
		}
	}
}
