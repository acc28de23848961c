/*
 * Static helpers: one reads the current touch or mouse press as a world-space point plus a
 * TouchPhase, and the others build a rotation about the z axis for 2D objects.
 */
using UnityEngine;

namespace pellerex 
{
	public class Common : MonoBehaviour
	{
		private Common ()
		{
		}
	
		/// <summary>
		/// When GameControl flagged a GUI touch this frame, this returns Canceled and leaves pos
		/// untouched. Otherwise it takes the first touch that Ended or Moved on mobile, or the
		/// mouse with Fire1 state on Windows, and converts it through Camera.main.
		/// </summary>
		public static TouchPhase getTouchPoint(ref Vector2 pos) {
			Vector2 position = Vector2.zero;
			TouchPhase phase = TouchPhase.Canceled;
			if (!GameControl.control.guiTouch) {
				if (Application.platform == RuntimePlatform.Android
					|| Application.platform == RuntimePlatform.IPhonePlayer) {
					foreach (Touch touch in Input.touches) {
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Moved) {
							position = touch.position;
							phase = touch.phase;
							break;
						}
					}
		
				} else if (Application.platform == RuntimePlatform.WindowsPlayer
					|| Application.platform == RuntimePlatform.WindowsEditor) {
					position = Input.mousePosition;
					if(Input.GetButtonUp("Fire1")) {
						phase = TouchPhase.Ended;
						
					} else if(Input.GetButtonDown("Fire1")) {
						phase = TouchPhase.Began;
						
					} else if(Input.GetButton("Fire1")) {
						phase = TouchPhase.Moved;
					}
				}
				position = Camera.main.ScreenToWorldPoint(position);
				pos.Set(position.x, position.y);
			}
			return phase;
		}
	
		public static Quaternion FlatRotation(Vector2 vector) {
			// Atan2 yields radians, converted here to degrees: (0, 1) gives 90 and (-1, 0) gives
			// 180.
			float angle = Mathf.Atan2(vector.y, vector.x) / Mathf.PI * 180f;
			return FlatRotation(angle);
		}
	
		public static Quaternion FlatRotation(float angle) {
			return Quaternion.Euler(0, 0, angle);
		}
	}
}
