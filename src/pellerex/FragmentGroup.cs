/*
 * Blows the child fragments apart once on the first physics step, then fades every child to
 * transparent and destroys the whole group.
 */
using UnityEngine;

namespace pellerex {
	public class FragmentGroup : MonoBehaviour {
	
		public float fadeDelay = 1;
		public float fadeTime = 0.5f;
	
		public float minForce = 0.5f;
		public float maxForce = 1;
	
		public float randomRadius = 1;
	
		public int rayCount = 5;
		public Vector3 impactOffset;
	
		private float time;
	
		private Color toColor;
		private Color fromColor;
	
		private bool exploded;

		// Use this for initialization
		void Start () {
			time = 0;
			// The colour is read from the first child only and applied to all children; toColor
			// keeps its RGB with alpha 0.
			Transform child = transform.GetChild(0);
			fromColor = child.renderer.material.color;
			toColor = Color.white;
			toColor.a = 0;
			toColor.r = fromColor.r;
			toColor.g = fromColor.g;
			toColor.b = fromColor.b;
		}
	
		void FixedUpdate () {
			if(!exploded) {
				exploded = true;
			
				Vector3 center = transform.position + impactOffset;
			
				foreach(Transform child in transform) {
					float force = Random.Range(minForce, maxForce);
					// The random offset jitters each direction; the impulse acts at the shared
					// center rather than at the child, so children also get torque.
					Vector3 randomOffset = Random.insideUnitCircle * randomRadius;
					Vector3 pos = child.position;
					Vector3 dir = pos + randomOffset - center;
					dir.Normalize();
					
				
					child.rigidbody2D.AddForceAtPosition(dir * force, center, ForceMode2D.Impulse);
				}
			}
		}
	
		// Update is called once per frame
		void Update () {
	
			time += Time.deltaTime;
		
			// With fadeDelay 1 and fadeTime 0.5, nothing changes before 1 s. At 1.25 s fade is
			// 0.5, and at 1.5 s the group is destroyed.
			float fade = (time - fadeDelay) / fadeTime;
		
			if (fade >= 1) {
				Destroy (gameObject);
			} else if (fade >= 0) {
				foreach(Transform tf in transform) {
					tf.renderer.material.color = Color.Lerp(fromColor, toColor, fade);
				}
			}
		}
	}
}
