/*
 * After Flash() is called, fades a GUIText from fromColor to toColor and back, holding toColor for
 * about pauseDuration in between.
 */
using UnityEngine;

namespace pellerex {
	public class FlashingText : MonoBehaviour {
	
		public enum STATE {NORMAL, CHANGING, RETURNING};
	
		public Color fromColor;
		public Color toColor;
		public float duration = 0.5f;
		public float pauseDuration = 1.0f;
		
		private float maxTime;
		private float time;
		private STATE pState;

		// Use this for initialization
		void Start () {
			pState = STATE.NORMAL;
			guiText.color = fromColor;
			// Color.Lerp clamps t above 1, so while time runs between 1 and maxTime the colour
			// stays toColor. With duration 0.5 and pause 1, maxTime is 2: 0.5 s held while rising,
			// 0.5 s while falling.
			maxTime = 1 + pauseDuration / duration / 2;
		}
	
		// Update is called once per frame
		void Update () {
			switch(pState) {
			case STATE.CHANGING:
				time += Time.deltaTime / duration;
				guiText.color = Color.Lerp(fromColor, toColor, time);
				
				if(time >= maxTime) {
					pState = STATE.RETURNING;
				}
				break;
			case STATE.RETURNING:
				time -= Time.deltaTime / duration;
				guiText.color = Color.Lerp(fromColor, toColor, time);
				
				if(time <= 0) {
					pState = STATE.NORMAL;
				}
				break;
			}
		}
	
		public void Flash() {
			pState = STATE.CHANGING;
			time = 0;
		}
	}
}
