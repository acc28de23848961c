/*
 * Drives the player character. Each frame it mirrors the Animator's base-layer state into STATE,
 * fires the Attack trigger on a touch release while running or cheering, and adjusts audio against
 * GameControl's sound flags and pause. A trigger contact during an attack knocks away and destroys
 * the object and adds to the score. A collision with an Enemy shows a timing message and calls
 * GameControl.Stop.
 */
using UnityEngine;
using System.Collections.Generic;

namespace pellerex {
public class Player : MonoBehaviour {
	public enum STATE {
		STANDBY,
		RUNNING,
		PREPARING,
		ATTACKING,
		RECOVERING,
		CHEERING,
		BOUNCING,
		DOWN
	}

	STATE pState;

	public STATE state {
		get { return pState; }
	}

	GameControl control;
	Animator animator;
	Detector detector;

	public GameObject detecto;
	
	/// <summary>
	/// Maps Animator state name hashes to STATE. Every layer-0 state must be listed here, since the
	/// lookup in SyncState throws for a missing hash.
	/// </summary>
	Dictionary<int, STATE> states;
	/// <summary>
	/// Set when an attack is triggered and cleared after a hit, so an Enemy collision while it is
	/// set reads as an attack made too soon.
	/// </summary>
	bool attacked = false;
	
	public AudioClip audioBounce;
	public AudioClip audioAttack;
	public AudioClip audioLaugh;
	public AudioClip audioScream;
	public AudioClip audioBreak;
	
	public GameObject fragmentPrefab;
	public Vector3 fragmentOffset;
	int random ;
	public GameObject label;
	/// <summary>
	/// Seconds to wait after saveme is raised before restarting. It is never reset, so the restart
	/// fires at most once per instance.
	/// </summary>
	private float goCounter = 3.5f;

	void Start() {
		control = GameControl.control;
		animator = GetComponent<Animator>();
		detector = detecto.GetComponent<Detector>();
		
		pState = STATE.RUNNING;
		
		states = new Dictionary<int, STATE>();
		states.Add(Animator.StringToHash("Base Layer.Running"), STATE.RUNNING);
		states.Add(Animator.StringToHash("Base Layer.Preparing"), STATE.PREPARING);
		states.Add(Animator.StringToHash("Base Layer.Cheer"), STATE.CHEERING);
		states.Add(Animator.StringToHash("Base Layer.Attacking"), STATE.ATTACKING);
		states.Add(Animator.StringToHash("Base Layer.Recovering"), STATE.RECOVERING);
		states.Add(Animator.StringToHash("Base Layer.Idle"), STATE.STANDBY);
		states.Add(Animator.StringToHash("Base Layer.Bouncing"), STATE.BOUNCING);
		states.Add(Animator.StringToHash("Base Layer.Down"), STATE.DOWN);

		if(control.turnoffsound)
		{
			Debug.Log("sound off!");
			audio.Stop();
		}
		else
		{
			audio.Play();
		}
	}
	
	void Update() {
		// The integer Range excludes its max, so this is 0 or 1, and the post-hit cheer happens on
		// about half of hits.
		random = Random.Range(0,2);

		// These branches act only while paused (timeScale 0). Sound and music both off mutes
		// everything; sound off alone stops this object's audio; sound on resumes it.
		if(control.turnoffsound == true && Time.timeScale == 0 && control.turnoffmusic)
		{
			AudioListener.volume = 0;
		}
		
		else if(control.turnoffsound == true && Time.timeScale == 0)
		{
			AudioListener.volume = 1;
			audio.Stop();
		}
		else if(control.turnoffsound == false && Time.timeScale == 0)
		{
			AudioListener.volume = 1;
			if(!audio.isPlaying)
				audio.Play();
		}

		if (control.saveme == true && goCounter > 0) 
		{
			goCounter -= Time.deltaTime;
			if (goCounter <= 0)
			{
				control.saveme = false;
				Application.LoadLevel("Main");
				control.StartGame();
				control.score = control.readsavescore();
				control.getdatascore = control.readsavescore();
			}
		}

		// The previous state is kept so the attack sound plays once, on the frame the Animator
		// enters Attacking.
		STATE oldState = pState;
		SyncState();
		switch (pState) {
		case STATE.RUNNING:
		case STATE.CHEERING:
			if (control.touched && control.touchPhase == TouchPhase.Ended) {
				attacked = true;
				animator.SetTrigger("Attack");
			}
			break;
		case STATE.ATTACKING:
			if (oldState != pState && !control.turnoffsound) {
				AudioSource.PlayClipAtPoint(audioAttack, transform.position);
			}
			break;
		}
	}
	
	void SyncState() {
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		pState = states[state.nameHash];
	}
	
	void OnCollisionEnter2D(Collision2D colData) {
		if (colData.collider.tag == "Enemy") {
			animator.SetTrigger("Bounce");

			AudioSource audio = colData.collider.audio;
			if (audio != null && !control.turnoffsound) {
				audio.clip = audioBounce;
				audio.Play();
			}
			if (!control.turnoffsound) {
				AudioSource.PlayClipAtPoint(audioScream, transform.position);
			}
			base.audio.Stop();
			FlashingText flashingText = label.GetComponent<FlashingText>();
			// Preparing, or no pending attack, reads as too late; an attack still pending reads as
			// too soon.
			if (pState == STATE.PREPARING) 
			{
				label.guiText.text = "Too late";
			} 
			else if (attacked) 
			{
				label.guiText.text = "Too soon";
			} 
			else 
			{
				label.guiText.text = "Too late";
			}
			flashingText.Flash();
			control.Stop();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if (pState == STATE.ATTACKING && !control.stopped) {
			Rigidbody2D body = other.rigidbody2D;
			body.isKinematic = false;
			// An impulse scaled by mass gives every body the same 1 unit/s rightward velocity
			// change; for example, mass 2 gets an impulse of 2.
			body.AddForce(Vector2.right * 1f * body.mass, ForceMode2D.Impulse);
			other.transform.parent = null;
			// Disabling the collider stops it from re-entering this trigger before Destroy takes
			// effect at the end of the frame.
			other.enabled = false;

			Animator animator = other.GetComponent<Animator>();
			if (animator != null) {
				animator.SetTrigger("Break");
				if (!control.turnoffsound) {
					AudioSource.PlayClipAtPoint(audioBreak, transform.position);
				}
			}

			if (fragmentPrefab != null) {
				Vector3 position = other.transform.position + fragmentOffset;
				Instantiate(fragmentPrefab, position, Quaternion.identity);
			}

			Destroy(other.gameObject);
			if(detector.colliding == false && random == 0)
			{
				this.animator.SetTrigger("Cheer");
				if (!control.turnoffsound) {
					AudioSource.PlayClipAtPoint(audioLaugh, transform.position);
				}
			}

			control.score++;
			attacked = false;
		}
	}
}

}
