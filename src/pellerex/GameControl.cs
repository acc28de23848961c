/*
 * Keeps one controller alive across scenes that holds score and high score and stores them in a
 * small binary file. Each frame it samples touch or mouse input into touchPosition, touchPhase and
 * touched; a GUITouch() call suppresses that sampling until LateUpdate clears it. Stop() ends a
 * round: it saves the high score, schedules the game-over flag through goCounter and fires the
 * stop callbacks, while StartGame() resets the round flags. OnGUI draws the countdown, the
 * tutorial prompts chosen by score, and the live or final scores.
 */
using UnityEngine;
using System.IO;
namespace pellerex {
	public class GameControl : MonoBehaviour {
		public delegate void OnStop();
		/// <summary>
		/// Stop() invokes this directly, so a callback must be added via SetStopCallback before
		/// Stop is called.
		/// </summary>
		private event OnStop onStop;
		public static GameControl control; //A static reference to the GameControl
		private string saveFilePath;

		public int score = 0; //The player's score.
		public int highScore = 0; //The player's high score.
		public Font myfont;

		/// <summary>
		/// Stop steps this from 0 to 4 on the skipvungle path; the call after 4 wraps it to 0 and
		/// sets showads, so every fifth such stop asks for ads.
		/// </summary>
		public int gameovercount=0;

		public bool turnoffmusic=false;
		public bool turnoffsound=false;
		public bool showads=false;

		private bool pStopped;
		public float gameOverDelay = 1;


		public bool saveme=false;
		private float goCounter;
		private bool pGameOver;
		private int savescore=0;


		private Vector2 pTouchPosition = Vector2.zero;
		private TouchPhase pTouchPhase = TouchPhase.Canceled;
		private bool pTouched;
		private bool pGUITouch;
		public float countdown=0;
		public float ax=0;
		public float ay=0;
		public bool skipvungle=false;
		public bool tutorial=true;
		public int getdatascore=0;
		private string countdowntext;
		/// <summary>
		/// Flipped by each tutorial step so that step's countdown restarts once, not on every OnGUI
		/// call.
		/// </summary>
		private bool blocktip=false;
		public bool lockifnonetwork=true;
		private Color countdowncolor=Color.red;

		/// <summary>
		/// Marks that this round's game-over has been scheduled, so Stop does it once; StartGame
		/// clears it.
		/// </summary>
		private bool lockrpgameover=false;
		
		public bool isvungleshow=true;
		public bool lockcallbacksound=false;

		// Awake is called when the script instance is being loaded.
		void Awake () {
			//If a control does not already exist
			if(control == null) {
				//Reference this one

				control = this;
				// Don't destroy the GameControl as we load a new scene
				DontDestroyOnLoad(gameObject);


			} else if(control != this) { //If there already is a control
				//Destroy this control, to maintain only one
				Destroy(gameObject);
			}
		}



		// Use this for initialization
		void Start () {
			saveFilePath = Application.persistentDataPath + "/save.dat";
			Load();
		}
	
		/// <summary>
		/// The file holds two Int32 values, highScore then savescore. A fresh GameData leaves
		/// savescore at 0, so this overwrites any stored score with 0.
		/// </summary>
		public void Save() {
			FileStream file = File.Create(saveFilePath);
			BinaryWriter writer = new BinaryWriter(file);
			GameData data = new GameData();
			data.highScore = highScore;
			writer.Write(data.highScore);
			writer.Write(data.savescore);
			writer.Flush();
			file.Close();
		}

		/// <summary>
		/// Writes the high score beside the current score, so Load after this keeps highScore.
		/// </summary>
		public void Savescore() {
			FileStream file = File.Create(saveFilePath);
			BinaryWriter writer = new BinaryWriter(file);
			GameData data = new GameData();
			data.highScore = highScore;
			data.savescore = score;
			writer.Write(data.highScore);
			writer.Write(data.savescore);
			writer.Flush();
			file.Close();
		}

	
		public void Load() {
			// With no file, highScore keeps its current value; the second stored value is read but
			// not kept.
			if(File.Exists(saveFilePath)) {
				FileStream file = File.Open(saveFilePath, FileMode.Open);
				BinaryReader reader = new BinaryReader(file);
				GameData data = new GameData();
				data.highScore = reader.ReadInt32();
				data.savescore = reader.ReadInt32();
				highScore = data.highScore;
				file.Close();
			}
		}

		public int readsavescore() {
			if(File.Exists(saveFilePath)) {
				FileStream file = File.Open(saveFilePath, FileMode.Open);
				BinaryReader reader = new BinaryReader(file);
				GameData data = new GameData();
				data.highScore = reader.ReadInt32();
				data.savescore = reader.ReadInt32();
				file.Close();
				return data.savescore;
			}
			return 0;
		}
	
		public bool stopped {
			get {
				return pStopped;
			}
		}
	
		public bool gameOver {
			get {
				return pGameOver;
			}
		}
	
		public void GameOver() {
		}
	
		public Vector2 touchPosition {
			get {
				return pTouchPosition;
			}
		}
	
		public TouchPhase touchPhase {
			get {
				return pTouchPhase;
			}
		}
	
		public bool touched {
			get {
				return pTouched;
			}
		}
	
		public bool guiTouch {
			get {
				return pGUITouch;
			}
		}
	
		/// <summary>
		/// Clears touched and blocks input sampling, both here in Update and in getTouchPoint,
		/// until LateUpdate resets the flag.
		/// </summary>
		public void GUITouch() {
			pTouched = false;
			pGUITouch = true;
		}
	
		private void reportscore() {
		}
	

		
		// Update is called once per frame
		void Update () {

			// The thresholds are checked in order, so the lowest one reached wins. From countdown
			// 4, the text becomes 3 at 3 s left, 2 at 2.1, 1 at 1.1 and empty at 0.1, with the
			// colour going red, yellow, green.
			if(countdown>0)
			{
				countdown-=Time.deltaTime;

				if(countdown<=3)
				{
					countdowntext="3";
					countdowncolor=Color.red;
				}
				if(countdown<=2.1)
				{
					countdowntext="2";
					if(!tutorial)	getdatascore=1;
					countdowncolor=Color.yellow;
				}
				if(countdown<=1.1)
				{
					countdowncolor=Color.green;
					countdowntext="1";
				}
				if(countdown<=0.1)
				{
					countdowntext="";
				}

			}

			// This runs on every frame while score stays 3 on Android, calling VungleInit each
			// time.
			if(score==3)
			{
				if(Application.platform==RuntimePlatform.Android)
				{
					VunglePlugin.VungleInit("YOUR_VUNGLE_APP_ID", gameObject);

				}


			}

			pTouched = false;
			if(!guiTouch) {
				if(Application.platform == RuntimePlatform.Android
					|| Application.platform == RuntimePlatform.IPhonePlayer) {
					// touched is set for any touch, but position and phase only update from a
					// touch that Began, Ended or Moved; stationary touches keep the previous
					// values.
					if(Input.touchCount >= 1) {
						pTouched = true;
						foreach(Touch touch in Input.touches) {
							if(touch.phase == TouchPhase.Began
								|| touch.phase == TouchPhase.Ended
								|| touch.phase == TouchPhase.Moved) {
									pTouchPosition = Camera.main.ScreenToWorldPoint(touch.position);
									pTouchPhase = touch.phase;
									break;
								}
						}
					}
				} else if(Application.platform == RuntimePlatform.WindowsPlayer
					|| Application.platform == RuntimePlatform.WindowsEditor) {
					pTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					pTouched = true;
					
					if(Input.GetButtonUp("Fire1")) {
						pTouchPhase = TouchPhase.Ended;
					} else if(Input.GetButtonDown("Fire1")) {
						pTouchPhase = TouchPhase.Began;
					} else if(Input.GetButton("Fire1")) {
						pTouchPhase = TouchPhase.Moved;
					} else {
						pTouched = false;
					}
				}
			}
	
			if(goCounter > 0) {
				goCounter -= Time.deltaTime;
				if(goCounter <= 0) {
					pGameOver = true;
				}
			}
		}
	
		/// <summary>
		/// OnGUI runs after LateUpdate, so a GUITouch() made from OnGUI holds through the next
		/// frame's Update and is cleared here at the end of that frame.
		/// </summary>
		private void LateUpdate() {
			pGUITouch = false;
		}

		public void OnVungleEnd() {
	
			VunglePlugin.Toast("Ready again for 3 seconds!");
	
			saveme = true;
	
			// Starting at 4 leaves about a second before the 3 appears, so the label reads 3, 2, 1
			// over the last three seconds.
			countdown=4;
		}
	
		void OnGUI() {

			if(saveme)
			{
				GUI.color =countdowncolor;

				GUI.skin.label.fontSize=80;
				GUI.Label(new Rect(Screen.width*0.46f,Screen.height*0.4f,Screen.width*1.7f,Screen.height*0.68f),countdowntext);

			}

			// Tutorial prompts step by score outside level 0. At 0 the countdown restarts from 4
			// whenever it runs out. At 1, 2 and 3 it restarts once at 2.5, and the praise shows
			// while it is non-negative. At 4 the tutorial ends.
			if(tutorial)
			{
				if(!pStopped)
				if(Application.loadedLevel!=0)
				{
					GUI.color =countdowncolor;
					GUI.skin.label.fontSize=50;
					if(score==0)
					{	


						if(countdown<=0)
						countdown=4;


						GUI.Label(new Rect(Screen.width*0.28f,Screen.height*0.15f,Screen.width*1.7f,Screen.height*0.68f),"Tap to smash the wall");

					}
					else
					if(score==1)
					{	
						GUI.skin.label.fontSize=60;
						GUI.color=Color.green;
						if(!blocktip)
						{
							countdown=2.5f;
							blocktip=true;
						}


						if(countdown>=0)
							if(!pStopped)
						GUI.Label(new Rect(Screen.width*0.42f,Screen.height*0.15f,Screen.width*1.7f,Screen.height*0.68f),"GOOD   !");
						
					}
					else
					if(score==2)
					{	
						if(blocktip)
						{
							countdown=2.5f;
							blocktip=false;
						}
						
						GUI.skin.label.fontSize=60;
						GUI.color=Color.blue;
						if(!pStopped)
						if(countdown>=0)
						GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.15f,Screen.width*1.7f,Screen.height*0.68f),"PERFECT   !");
					}
					else
					if(score==3)
					{	
			
						if(!blocktip)
						{
							countdown=2.5f;
							blocktip=true;
						}

						GUI.skin.label.fontSize=60;
						GUI.color=Color.cyan;
						if(!pStopped)
						if(countdown>=0)
						GUI.Label(new Rect(Screen.width*0.33f,Screen.height*0.15f,Screen.width*1.7f,Screen.height*0.68f),"EXCELLENT   !");
					}
					else
					if(score==4)
					{	
						countdown=0;
						countdowntext="";
						tutorial=false;
					}
					
				}
			}

			// Level 0 draws nothing; elsewhere the live score shows until gameOver, then the final
			// score and high score.
			if(Application.loadedLevel==0)
			{
			}
			else if(!pGameOver)
			{	GUI.skin.label.font=myfont;

				GUI.skin.label.fontSize=45;
				GUI.skin.label.fontStyle=FontStyle.Normal;
				GUI.color=Color.white;

				GUI.Label(new Rect(Screen.width*0.14f,Screen.height*0.15f,Screen.width/8,Screen.height/9),score.ToString());
				
				
			}
			else
			{
				GUI.skin.label.font=myfont;

				GUI.color=Color.green;

				GUI.skin.label.fontSize=45;
				GUI.Label(new Rect(Screen.width*0.55f,Screen.height*0.40f,Screen.width/8,Screen.height/9),score.ToString());
				
				GUI.color=Color.red;
				GUI.skin.label.fontSize=45;
				
				GUI.Label(new Rect(Screen.width*0.54f,Screen.height*0.523f,Screen.width/8,Screen.height/9),highScore.ToString());
				
			}
		}

		/// <summary>
		/// With score 0, game over is scheduled in 2 s and the lock skips the rest. Otherwise, with
		/// skipvungle set, the high score is saved, goCounter becomes 0.1 and gameovercount
		/// advances. The lock stays clear there, so if isvungleshow is false the next block saves
		/// again and resets goCounter to 2.
		/// </summary>
		public void Stop() {

			pStopped = true;

			if(score==0 && lockrpgameover==false)
			{
				goCounter=2;
				lockrpgameover=true;
			}

			if(skipvungle)
			{

				if(!lockrpgameover)
				{
					if(score>=highScore) highScore = score;
					Save();
					
					goCounter=0.1f;
					
					if(gameovercount==0)
					{
						showads=false;
						gameovercount=1;
					}
					else if(gameovercount==1)
					{
						showads=false;
						gameovercount=2;
					}
					else if(gameovercount==2)
					{
						gameovercount=3;
						showads=false;
					}
					else if(gameovercount==3)
					{
						gameovercount=4;
						showads=false;
					}
					else 
					{
						gameovercount=0;
						showads=true;
					}

				}
			}



			if(lockrpgameover==false && !isvungleshow)
			{
				if(score>=highScore) highScore = score;
				Save();

				goCounter = 2;
				lockrpgameover=true;
			}

			onStop();
		}

		/// <summary>
		/// Score is not reset here, and isvungleshow returns to true, so Stop's last block is
		/// skipped until it is cleared.
		/// </summary>
		public void StartGame() {
			pStopped = false;
			pGameOver = false;
			skipvungle=false;
			lockrpgameover=false;
			lockifnonetwork=true;
			isvungleshow=true;
		}
	
		/// <summary>
		/// Delegates are combined, so adding the same one twice makes it run twice per Stop.
		/// </summary>
		public void SetStopCallback(OnStop onStop) {
			this.onStop += onStop;
		}
	
		public void RemoveStopCallback(OnStop onStop) {
			this.onStop -= onStop;
		}

	
}

	/// <summary>
	/// Only a field holder: Save and Load write and read its fields by hand with BinaryWriter, not
	/// through serialization.
	/// </summary>
	[System.Serializable]
	class GameData {
		public int highScore;
		public int savescore;
	}

}
