/*
 * A Unity behaviour that scrolls a background texture and draws the game-over, save-me and pause
 * menus with immediate-mode GUI. Start activates Play Games, begins loading an interstitial and
 * finds the GameControl that FixedUpdate and OnGUI read and change without null checks. Buttons in
 * OnGUI only set flags such as pressed and canpost or start asynchronous calls. Update then
 * finishes that work: it runs the Facebook share once init has completed, counts down the status
 * text and the save-me delay, and removes duplicate backgrounds once this one's spring joint has
 * settled. Callbacks report back through statustext, which OnGUI shows on the game-over screen.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;

namespace pellerex
{
	public class BackgroundControl : MonoBehaviour
	{
		// Public properties
		public float 	scrollSpeed;
		public Vector3 	scrollDirection;
		/// <summary>
		/// Thresholds for the settle test in Update: the background counts as at rest once its
		/// joint anchors are within minDistance and its speed is at most minSpeed.
		/// </summary>
		public  float minSpeed = 0.01f;	//Minimum speed that object can still be moving for 
		public  float minDistance = 0.01f;

		/// <summary>
		/// Set once duplicate backgrounds are removed, so the tag search and settle test stop
		/// running every frame.
		/// </summary>
		private bool bgsDestroyed = false;
		private SpringJoint2D joint = null;
		public string ApiQuery = string.Empty;
		/// <summary>
		/// Screen size read when the component is created; the game-over and pause layouts scale by
		/// these values, while the save-me and pause buttons read Screen directly.
		/// </summary>
		private int w = Screen.width;
		private int h = Screen.height;
		public GameControl 	gamect;
		public InterstitialAd interstitial;

		private bool 	trypostagain = false;
		/// <summary>
		/// Set to 1 when the share button asks Facebook to initialise, and reset to 0 when the
		/// screenshot post starts.
		/// </summary>
		private int		canpost 	= 0;
		/// <summary>
		/// Seconds left before statustext is cleared; the first message lasts 2 s, and later ones 3
		/// s because Update resets the timer to 3.
		/// </summary>
		private float statusdeltatime = 2.0f;
		private string 	statustext = string.Empty;
		/// <summary>
		/// Delay before the save-me and skip buttons appear; OnGUI starts it at 2 s and Update sets
		/// showvungle when it runs out.
		/// </summary>
		private float goCounter;
		private bool  showvungle = false;

		public Texture2D bg;
		public Texture2D bg_pause;
		public GUIStyle mystyle_rate;
		public GUIStyle mystyle_removead;
		public Texture2D btn_rate;
		public Texture2D btn_score;
		public Texture2D btn_share;
		public Texture2D btn_ads;
		public Texture2D btn_pause;
		public Texture2D btn_saveme;
		public Texture2D btn_skip;
		public Texture2D btn_resume;
		public Texture2D btn_exit;
		public Texture2D btn_check;
		public Texture2D btn_uncheck;
		/// <summary>
		/// Button positions as fractions of the screen, multiplied by w and h in OnGUI; for
		/// example, rx 0.1 on a 1280-pixel-wide screen puts the rate button at x 128.
		/// </summary>
		public float rx;
		public float ry;
		public float sx;
		public float sy;
		public float shx;
		public float shy;
		public float ax;
		public float ay;
		public Texture2D replay;
		public float tx;
		public float ty;
		public float lx;
		public float ly;
		public float px;
		public float py;
		public GUIStyle replayskin;
		public bool ispause;

		void Awake()
		{
		}

		/// <summary>
		/// OnGUI checks IsLoaded before every Show, so nothing appears until this request has
		/// finished loading.
		/// </summary>
		private void RequestInterstitial()
		{
			interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");		
			AdRequest request = new AdRequest.Builder ().Build ();
			interstitial.LoadAd(request);
		}

		void Start()
		{
			// Makes PlayGamesPlatform the Social.Active implementation, which every cast of
			// Social.Active to PlayGamesPlatform in this class relies on.
			GooglePlayGames.PlayGamesPlatform.Activate();
			RequestInterstitial();

			joint = GetComponent<SpringJoint2D>();
			// Normalizing here means scrollSpeed alone sets how far the texture moves each step.
			scrollDirection.Normalize();

			// Found by type, so a GameControl must exist in the scene; FixedUpdate and OnGUI use
			// it without checks.
			gamect = GameObject.FindObjectOfType(typeof(GameControl)) as GameControl;
			((PlayGamesPlatform)Social.Active).SignOut();
			if (!gamect.turnoffmusic) {
				audio.Play ();			
			} else {
				audio.Stop ();
			}
		}

		void Update()
		{
			// The countdown runs only while text is shown. Text set during a countdown inherits
			// the time that is left, because setting text does not reset the timer.
			if (statustext != string.Empty && statusdeltatime > 0) {
				statusdeltatime -= Time.deltaTime;
				if (statusdeltatime <= 0) {
					statustext = string.Empty;
					statusdeltatime = 3.0f;
				}
			}
			// Once the counter passes zero it stays negative, so OnGUI's check for zero does not
			// restart the delay while the offer stays up.
			if (goCounter > 0) {
				goCounter -= Time.deltaTime;
				if (goCounter <= 0) {
					showvungle = true;
				}
			}


			// Posts only when init has finished, the share button has been pressed and canpost is
			// 1. If the user is not logged in, login is requested and pressed is cleared, so the
			// post waits for another press after login succeeds.
			if ((isinit && canpost == 1 && pressed)|| trypostagain) {
				pressed = false;
				if (FB.IsLoggedIn) {
					StartCoroutine (TakeScreenshot ());
					trypostagain = false;
					canpost = 0;
				} else {
					if (!trypostagain) {
						CallFBLogin ();
					}
				}
			}


			// Makes sure only one scrolling background survives once this one has come to rest on
			// its joint.
			if (!bgsDestroyed)
			{
				// Destroy all other copies of the scrolling background
				GameObject[] backgrounds = GameObject.FindGameObjectsWithTag("Background");
				bool destroyOthers = false;
				// Get distance of joint anchor to object's connected body anchor
				if (rigidbody2D!=null && joint!=null)
				{
					Vector2 bodyAnchor = joint.connectedAnchor;
					if (joint.connectedBody != null)
					{
						// connectedAnchor is relative to the connected body, so its position is
						// added to get a world point; with no body it is already in world space.
						bodyAnchor = bodyAnchor + joint.connectedBody.position;
					}
					// The local anchor is added without rotation or scale, so the test assumes an
					// unrotated, unscaled object.
					Vector2 objectAnchor = (Vector2) transform.position + joint.anchor;
					Vector2 anchorDelta =  objectAnchor - bodyAnchor;
					float distance = anchorDelta.magnitude;
					float speed = rigidbody2D.velocity.magnitude;
					destroyOthers = distance <= minDistance && speed <= minSpeed;
				}
				else
				{
					// With no rigidbody or joint there is nothing to wait for, so duplicates are
					// removed on the first Update.
					destroyOthers = true;
				}

				if (backgrounds != null && destroyOthers)
				{
					foreach (GameObject background in backgrounds)
					{
						// Skips this object, so it always survives the cleanup.
						if (background != gameObject)
						{
							Destroy (background);
						}
					}
					// Set flag for future
					bgsDestroyed = true;
				}
			}
		}

		void FixedUpdate()
		{
			// The offset moves by scrollSpeed each physics step and only x wraps; for example,
			// 0.98 + 0.05 gives 1.03, which wraps to 0.03. Once gamect reports stopped, the speed
			// is set to 0 and nothing in this class restarts scrolling.
			if (scrollSpeed != 0.0f)
			{
				// Move background
				Vector3 newOffset = renderer.material.mainTextureOffset;
				scrollDirection.Normalize();
				newOffset += scrollDirection * scrollSpeed;
				// Clamp back to start if > 1
				if (newOffset.x > 1.0f)
				{
					newOffset.x -= 1.0f;
				}
				renderer.material.mainTextureOffset = newOffset;
				if (gamect.stopped) 
				{
					scrollSpeed = 0.0f;
				}
			}
		}



		/// <summary>
		/// Signs out first, then authenticates if this class has not recorded a login. After a
		/// successful login or report, it submits the score and opens the leaderboard. Results
		/// arrive in callbacks and only change statustext and logingamecenter.
		/// </summary>
		public void callGamecenter()
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			if (!(logingamecenter)) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						statustext = "Login successful!";
						logingamecenter = true;
						Social.ReportScore(gamect.score, "YOUR_LEADERBOARD_ID", (bool issuccess) => {
							if(issuccess) {
								statustext = "Successfully connected to GameCenter.";
								((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
							}
						});
					} else {
						statustext = "Login failed.";					
					}					
				});					
			} else {
				Social.ReportScore(gamect.score, "YOUR_LEADERBOARD_ID", (bool issuccess) => {
					if(issuccess) {
						statustext = "Successfully connected to GameCenter.";
						((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
					}
				});
			}
		}


		void OnGUI ()
		{
			if (gamect.gameOver) {
				if(gamect.showads || gamect.score >= 10){
					if (!interstitial.IsLoaded()) 
					{
						Debug.Log("load failed");
					} 
					else 
					{
						interstitial.Show();
					}
				}
				// Each button is a texture with a transparent GUI.Button of the same rectangle
				// drawn over it, which catches the tap.
				GUI.DrawTexture (new Rect (0, 0, w, h), bg);
				//rate
				GUI.DrawTexture (new Rect (w * rx, h * ry, w / 8, h / 9), btn_rate);
				// Every platform branch opens the same store page.
				if (GUI.Button (new Rect (w * rx, h * ry, w / 8, h / 9), string.Empty, mystyle_rate)) {
					if (Application.platform == RuntimePlatform.Android) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
					} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
					} else {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
					}
				}
				GUI.DrawTexture (new Rect (w * sx, h * sy, w / 8, h / 9), btn_score);
				// Opens the leaderboard straight away once logged in; otherwise it goes through
				// callGamecenter, which reports the score first.
				if (GUI.Button (new Rect (w * sx, h * sy, w / 8, h / 9), string.Empty, mystyle_rate)) {
					if(logingamecenter){
						((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
					}else{
						statustext = "Connecting to game center...";
						callGamecenter ();
					}
				}

				//fb
				GUI.DrawTexture (new Rect (w * shx, h * shy, w / 8, h / 9), btn_share);
				if (GUI.Button (new Rect (w * shx, h * shy, w / 8, h / 9), string.Empty, mystyle_rate)) {
					statustext = "Connecting to facebook...";
					// Sharing is offered only on a local-area connection such as Wi-Fi; on mobile
					// data only the network message appears.
					if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {		
						if (!pressed) {
							pressed = true;
						}
						// The first press starts Facebook init and sets canpost. Update does the
						// post once OnInitComplete sets isinit, so the button itself never posts.
						if (!isinit) {
							if(Application.platform != RuntimePlatform.IPhonePlayer){
								VunglePlugin.Toast ("Connecting to facebook...");
							}
							CallFBInit ();
							canpost = 1;
						}else{
							if(Application.platform != RuntimePlatform.IPhonePlayer){
								VunglePlugin.Toast ("Your scrore is already posted to facebook.");
							}
						}
					} else {
						statustext = "Please check your network connection.";
					}
				}

				//remove ad
				GUI.DrawTexture (new Rect (w * ax, h * ay, w / 5, h / 8), btn_ads);
				if (GUI.Button (new Rect (w * ax, h * ay, w / 5, h / 8), string.Empty, mystyle_removead)) {
					if (Application.platform == RuntimePlatform.Android) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
					} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
					} else {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
					}
				}
				//replay
				GUI.DrawTexture (new Rect (w * tx, h * ty, w / 4, h / 7), replay);
				// Resets the GameControl state and score, then reloads the current scene.
				if (GUI.Button (new Rect (w * tx, h * ty, w / 4, h / 7), string.Empty, replayskin)) {
					gamect.StartGame ();
					gamect.score = 0;
					Application.LoadLevel (Application.loadedLevel);
				}
				GUI.Label (new Rect(w * lx, h * ly, w / 3, h / 5), statustext, mystyle_rate);
			} else {
				// Shows the save-me offer when the game has stopped without a save. For example,
				// with a score of 7 on Wi-Fi on Android and getdatascore 0, the buttons appear
				// after the 2 s delay; in every other case the else branch calls Stop straight
				// away.
				if(gamect.stopped && !gamect.saveme){
					if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && gamect.score >= 5 && gamect.getdatascore == 0 && Application.platform != RuntimePlatform.IPhonePlayer){
						if (goCounter == 0) {
							goCounter = 2.0f;
						}
						
						if (showvungle) {
							GUI.DrawTexture (new Rect (Screen.width * 0.33f, Screen.height * 0.69f, Screen.width * 0.21f, Screen.height * 0.11f), btn_saveme);				
							//if save me, call vungle to show video
							if (GUI.Button (new Rect (Screen.width * 0.33f, Screen.height * 0.69f, Screen.width * 0.21f, Screen.height * 0.11f), string.Empty, replayskin)) {
								VunglePlugin.Toast ("Loading...");
								// The score is saved before the video is requested.
								gamect.Savescore();
								VunglePlugin.VungleShow();
							}
							//if skip call here
							GUI.DrawTexture (new Rect (Screen.width * 0.57f, Screen.height * 0.69f, Screen.width * 0.21f, Screen.height * 0.11f), btn_skip);
							if (GUI.Button (new Rect (Screen.width * 0.57f, Screen.height * 0.69f, Screen.width * 0.21f, Screen.height * 0.11f), string.Empty, replayskin)) {
								gamect.skipvungle = true;
								gamect.getdatascore = 0;
								gamect.Stop ();
							}
						}
						// Set on every GUI pass while the offer conditions hold.
						gamect.lockifnonetwork = true;
					}else {
						gamect.getdatascore = 0;
						gamect.isvungleshow = false;
						gamect.Stop ();
					}
				}else{
					// Pausing freezes game time and all audio through the global AudioListener.
					GUI.DrawTexture (new Rect (Screen.width * px, Screen.height * py, Screen.width / 8, Screen.height / 9), btn_pause);
					if (GUI.Button (new Rect (Screen.width * px, Screen.height * py, Screen.width / 8, Screen.height / 9), string.Empty, mystyle_rate)) {
						gamect.GUITouch ();
						ispause = true;
						Time.timeScale = 0;
						AudioListener.pause = true;
					}
				}
				// This second button sits on the same rectangle as the pause button and fires only
				// while the game runs, so the save-me offer can't be paused unseen.
				if (!gamect.stopped && GUI.Button (new Rect (Screen.width * px, Screen.height * py, Screen.width / 8, Screen.height / 9), string.Empty, mystyle_rate)) {
					gamect.GUITouch ();
					ispause = true;
					Time.timeScale = 0;
				}
				// While paused, the overlay is drawn over the game each pass, together with the
				// resume, exit and sound toggles.
				if (ispause) {
					if (!interstitial.IsLoaded()) 
					{
						Debug.Log("load failed");
					} 
					else 
					{
						interstitial.Show();
					}
					GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bg_pause);
					GUI.DrawTexture (new Rect (w * 0.29f, h * 0.65f, w / 4, h / 7), btn_resume);
					// Resume restores time and the listener, then plays or stops music to match
					// the current music flag.
					if (GUI.Button (new Rect (w * 0.29f, h * 0.65f, w / 4, h / 7), string.Empty, replayskin)) {
						gamect.GUITouch ();
						ispause = false;
						Time.timeScale = 1;
						AudioListener.pause = false;
						if (!gamect.turnoffmusic) {
							audio.Play ();
						} else {
							audio.Stop ();
						}
					}
					GUI.DrawTexture (new Rect (w * 0.54f, h * 0.65f, w / 5, h / 7), btn_exit);	
					if (GUI.Button (new Rect (w * 0.54f, h * 0.65f, w / 5, h / 7), string.Empty, replayskin)) {
						Application.Quit ();
					}
					// A checked box means music is on; a tap flips the flag and starts or stops
					// the audio at once.
					if (!gamect.turnoffmusic) {
						GUI.DrawTexture (new Rect (w * 0.55f, h * 0.369f, w / 8, h / 8), btn_check);	
						if (GUI.Button (new Rect (w * 0.55f, h * 0.369f, w / 8, h / 8), string.Empty, replayskin)) {
							Debug.Log ("tturnoffmusic=true");
							gamect.turnoffmusic = true;
							this.audio.Stop ();
							gamect.GUITouch ();
						}
					} else {
						GUI.DrawTexture (new Rect (w * 0.55f, h * 0.369f, w / 8, h / 8), btn_uncheck);
						if (GUI.Button (new Rect (w * 0.55f, h * 0.369f, w / 8, h / 8), string.Empty, replayskin)) {
							Debug.Log ("urnoffmusic=false");
							gamect.turnoffmusic = false;
							audio.Play ();
							gamect.GUITouch ();
						}
					}


					// Sound and lockcallbacksound are always set to opposite values here: turning
					// sound off clears the lock, and turning it on sets it.
					if (!gamect.turnoffsound) {
						GUI.DrawTexture (new Rect (w * 0.55f, h * 0.489f, w / 8, h / 8), btn_check);	
						if (GUI.Button (new Rect (w * 0.55f, h * 0.489f, w / 8, h / 8), string.Empty, replayskin)) {
							Debug.Log ("turn off sound!");
							gamect.turnoffsound = true;
							gamect.GUITouch ();
							gamect.lockcallbacksound = false;
						}
					} else {
						GUI.DrawTexture (new Rect (w * 0.55f, h * 0.489f, w / 8, h / 8), btn_uncheck);
						if (GUI.Button (new Rect (w * 0.55f, h * 0.489f, w / 8, h / 8), string.Empty, replayskin)) {
							Debug.Log ("turn on sound!");
							gamect.turnoffsound = false;
							gamect.GUITouch ();
							gamect.lockcallbacksound = true;
						}
					}
				}
			
			}

		}
		#region FB

		/// <summary>
		/// Becomes true only in OnInitComplete, which gates both the share flow in Update and the
		/// message for a second press.
		/// </summary>
		private bool isinit = false;
		private bool logingamecenter = false;
		private bool pressed = false;
		/// <summary>
		/// Waits for the end of the frame so ReadPixels captures a fully rendered frame; statustext
		/// is cleared first so that frame's status label is drawn empty.
		/// </summary>
		public IEnumerator TakeScreenshot ()
		{
			statustext = string.Empty;
			yield return new WaitForEndOfFrame ();

			var width = Screen.width;
			var height = Screen.height;
			// A screen-sized RGB texture with no mipmaps; Apply must follow ReadPixels before
			// encoding, and the texture is destroyed once the PNG bytes exist.
			var tex = new Texture2D (width, height, TextureFormat.RGB24, false);
			// Read screen contents into the texture
			tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
			tex.Apply ();
			statustext = "Connecting to facebook...";
			// Encode texture into PNG
			byte[] screenshot = tex.EncodeToPNG ();
			Destroy (tex);

			// Posts the PNG with a message that includes the score; the result goes to Callback.
			var wwwForm = new WWWForm ();
			wwwForm.AddBinaryData ("image", screenshot, "InteractiveConsole.png");
			wwwForm.AddField ("message", "I just smashed " + gamect.score + " walls in Spider-Man Smash! Think you can do better? #Spider-Man Smash https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
			FB.API ("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
		}

		void Callback (FBResult result)
		{
			// Any error text wins. Because ApiQuery defaults to empty and nothing here changes it,
			// a plain post shows the share-successful message.
			if (!string.IsNullOrEmpty (result.Error)) {
				this.statustext = "Error Response:\n" + result.Error;
			} else if (!ApiQuery.Contains ("/picture")) {
				this.statustext = "Share to facebook successful!";
			} else {
				this.statustext = "Success Response:\n";
			}
		}

		/// <summary>
		/// init fb
		/// </summary>
		void CallFBInit ()
		{
			FB.Init (OnInitComplete, OnHideUnity);
		}
		
		void OnInitComplete ()
		{
			isinit = true;
		}

		void OnHideUnity (bool isGameShown)
		{
		}
		/// <summary>
		/// login
		/// </summary>
		void CallFBLogin ()
		{
			// Requests the email and publish permissions; LoginCallback only updates statustext,
			// and posting waits for the next share press.
			FB.Login ("email,publish_actions", LoginCallback);
		}

		void LoginCallback (FBResult result)
		{
			// Reports an error, a cancelled login when no error came back but the user is not
			// logged in, or success.
			if (result.Error != null) {
				this.statustext = "Error Response:\n" + result.Error;
			} else if (!FB.IsLoggedIn) {
				this.statustext = "Login cancelled by Player";
			} else {
				this.statustext = "Login was successful!";
			}
		}

		#endregion


	}
}
