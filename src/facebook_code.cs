using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


// Include Facebook namespace
using Facebook;



/* make a facebook class that derives from MonoBehaviour */
public sealed class facebook_code : MonoBehaviour
{
	public GUIStyle btnstyle;
	
	public Texture2D btn_share;
	
	public float shx;
	
	public float shy;
	private string statustext;
	private int logagain=0;
	/* FB Query to be set up from the editor*/
	public string ApiQuery = "";
	
	// Use this for initialization
	void Start ()
	{
		CallFBInit();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Status text from callbacks is copied to the GUIText on the main loop, then cleared so it
		// is written once.
		if(statustext!="")
		{
			GetComponent<GUIText> ().text = statustext;
			statustext="";
		}


		// After a login started from the share button, waits each frame for login to finish, then
		// shares once.
		if(logagain==1)
		{
			if (FB.IsLoggedIn == true) {
			StartCoroutine (TakeScreenshot ());
				logagain=0;

			}


		}

		
	}
	
	/* init functions from lib */
	private void CallFBInit ()
	{
		FB.Init (OnInitComplete, OnHideUnity, null);
	}
	
	private void OnInitComplete ()
	{

	}
	
	private void OnHideUnity (bool isGameShown)
	{

	}
	
	/* login using custom calls */
	private void CallFBLogin ()
	{

		// Asks for publish permission, which the photo upload in TakeScreenshot needs.
		FB.Login ("email,publish_actions", LoginCallback);

	}
	
	/* call back */
	void LoginCallback (FBResult result)
	{
		

		// The error is checked first; a missing error with no login means the player cancelled.
		if (result.Error != null) {
			statustext="Error Response:\n" + result.Error;
		} 
		else if (!FB.IsLoggedIn) {
			statustext="Login cancelled by Player";
		}

		else {
			statustext="Login was successful!";

		
		}
	}
	
	/* publish installs */
	private void CallFBPublishInstall ()
	{
		FB.PublishInstall (PublishComplete);
	}
	
	private void PublishComplete (FBResult result)
	{
		Debug.Log ("publish response: " + result.Text);
	}
	
	/* make a graph call */
	private void CallFBAPI ()
	{

		FB.API (ApiQuery, HttpMethod.GET, Callback);

	}

	void OnGUI()
	{
		int w1 = Screen.width;
		int h1 = Screen.height;
	
		GUI.DrawTexture(new Rect(w1*shx,h1*shy,w1/8,h1/9),btn_share);
		if(GUI.Button(new Rect(w1*shx,h1*shy,w1/8,h1/9),"",btnstyle))
		{
			Debug.Log("score active!");

			// Logged-in players share at once; otherwise login runs first and Update takes the
			// screenshot after.
			if(FB.IsLoggedIn)
			{
				StartCoroutine(TakeScreenshot());
			}
			else
			{
				CallFBLogin();
				
				logagain=1;

			}
		}

		

	}
	/* handle results */
	void Callback (FBResult result)
	{

		if (!String.IsNullOrEmpty (result.Error)) {
			statustext="Error Response:\n" + result.Error;
		} 
		else if (!ApiQuery.Contains ("/picture")) {
			statustext="Success Response:\n" + result.Text;
		} 
		else {
			statustext="Success Response:\n";
		}


	}
	
	/*  screenshot and wall post */
	IEnumerator TakeScreenshot ()
	{
		
		//waits till the very end of the main render pass
		yield return new WaitForEndOfFrame ();
		
		// take screenshot of the scene and post to FB wall
		int width = Screen.width;
		int height = Screen.height;
		// ReadPixels must run after rendering ends, hence the wait above; the size matches the
		// full screen.
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		
		byte[] screenshot = tex.EncodeToPNG ();
		Destroy (tex);
		
		var wwwForm = new WWWForm ();
		wwwForm.AddBinaryData ("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField ("message", "Ai cao Ä‘iá»ƒm hÆ¡n ta :v.");
		// Posts the PNG to the user's photos; the result goes to Callback for display.
		FB.API ("me/photos", HttpMethod.POST, Callback, wwwForm);
		
	}
}
