/*
 * Flip-book animator that advances a fractional frame counter by framesPerSecond, shows the sprite
 * at the wrapped index, and can call back once when the last frame is reached.
 */
using UnityEngine;

namespace pellerex {
public class SpriteAnimation : MonoBehaviour {
	public delegate void OnCompleteCallBack(Object userData);

	OnCompleteCallBack onCompleteCallBack;

	public Sprite[] sprites {
		get { return pSprites; }
		set {
			pSprites = value;
			if (pSprites != null) {
				length = pSprites.Length;
			} else {
				length = 0;
			}
		}
	}

	Sprite[] pSprites;
	int length;

	Object userData;
	public float framesPerSecond;

	SpriteRenderer spriteRenderer;

	bool paused = false;
	bool restarted = false;

	float pIndex = 0;
	public int index {
		get {
			if (length > 0) {
				// Floor, then wrap: pIndex 5.7 with 4 sprites gives frame 1; -1 means there are no
				// sprites.
				return Mathf.FloorToInt(pIndex) % length;
			}

			return -1;
		}
	}

	void Start() {
		spriteRenderer = renderer as SpriteRenderer;
		paused = false;
	}

	void Update() {
		if (length > 0 && !paused) {

			// Resetting here rather than in Play keeps a stale counter from the previous clip from
			// firing a new callback at once.
			if (restarted) {
				pIndex = 0;
				restarted = false;
			}
			else {
				pIndex += Time.deltaTime * framesPerSecond;
			}

			spriteRenderer.sprite = sprites[index];

			if (onCompleteCallBack != null) {
				// Fires at the last frame, e.g. 4 sprites at 10 fps after 0.3 s. Clearing the
				// field first lets the callback start a clip with its own callback.
				if (pIndex >= length - 1) {
					OnCompleteCallBack cb = onCompleteCallBack;
					onCompleteCallBack = null;

					cb(userData);
				}
			}
		}
	}
	
	public void Pause() {
		paused = true;
	}
	
	public void Play() {
		paused = false;
	}
	
	public void Play(Sprite[] sprites) {
		this.sprites = sprites;
		restarted = true;
		Play();
	}

	public void Play(Sprite[] sprites, OnCompleteCallBack onCompleteCallBack, Object userData) {
		this.onCompleteCallBack = onCompleteCallBack;
		this.userData = userData;
		Play(sprites);
	}
}

}
