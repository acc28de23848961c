/*
 * Draws the start screen on every OnGUI pass. It shows either the menu (a title plus play, rate,
 * leaderboard and remove-ads buttons) or a full-screen promotional banner, chosen by showAds.
 * Start activates Play Games and sets showAds from the PlayerPrefs key obuutads1, and tapping the
 * banner writes that key. Layout values are fractions of the current screen size, so the menu
 * scales with resolution.
 */
using UnityEngine;
using GooglePlayGames;

public class control : MonoBehaviour {
	
	public GUIStyle mystyle_play;
	public GUIStyle mystyle_rate;
	public GUIStyle mystyle_score;
	public GUIStyle mystyle_removead;
	public Texture2D bg;
	
	public Texture2D title;
	public Texture2D btn_play;
	public Texture2D btn_rate;
	public Texture2D btn_score;
	public Texture2D btn_ads;
	
	/// <summary>
	/// Fractions of screen width and height for the title's rectangle; for example, tx 0.1 on a
	/// 1080-pixel-wide screen puts the title at x 108. The pairs below are fractional button
	/// positions in the same way.
	/// </summary>
	public float tx;
	public float ty;
	public float tw;
	public float th;
	
	public float px;
	public float py;
	
	public float rx;
	public float ry;
	
	public float sx;
	public float sy;

	public float ax;
	public float ay;
	
	int bannerClicked;
	int changeAds;
	
	bool showAds = false;
	public Texture2D bannerSpiderjump;
	Texture2D bannerAds;
	public GUIStyle guistylenull;
	
	void Start()
	{
		PlayGamesPlatform.Activate();

		// The first launch only creates the key with 0 and leaves showAds false. Later launches
		// show the banner while the stored value is 0 or less, so it first appears on the second
		// launch and stops once a banner tap stores 1.
		if (!PlayerPrefs.HasKey("obuutads1"))
		{
			PlayerPrefs.SetInt("obuutads1", 0);
		}
		else
		{
			bannerClicked = PlayerPrefs.GetInt("obuutads1");
			if(bannerClicked <= 0)
			{
				showAds = true;
			}
			bannerAds = bannerSpiderjump;
		}
	}
	
	void OnGUI()
	{
		var width = Screen.width;
		var height = Screen.height;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bg);
		if(!showAds)
        {
            GUI.DrawTexture (new Rect(width * tx, height * ty, width * tw, height * th), title);
            GUI.DrawTexture (new Rect(width * px, height * py, width/3, height/6), btn_play);
    		// Each control is a texture drawn first, then an unlabeled button over the same
    		// rectangle, so the image area acts as the button.
    		if (GUI.Button (new Rect(width * px, height * py, width/3, height/6), string.Empty, mystyle_play)) {
                Application.LoadLevel("Main");
    		}
    		
            GUI.DrawTexture (new Rect(width * rx, height * ry, width/7, height/8), btn_rate);
    		if (GUI.Button (new Rect(width * rx, height * ry, width/7, height/8), string.Empty, mystyle_rate)) {
    			if(Application.platform == RuntimePlatform.Android)
    			{
		            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
    			}
    			else if(Application.platform == RuntimePlatform.IPhonePlayer)
    			{
    				Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
    			}
    			else
    			{
    				Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash");
    			}
    		}
    		
            GUI.DrawTexture (new Rect(width * sx, height * sy, width/7, height/8), btn_score);
    		if (GUI.Button (new Rect(width * sx, height * sy, width/7, height/8), string.Empty, mystyle_rate)) {
    			// The leaderboard opens only after sign-in succeeds; the cast relies on Activate
    			// in Start having made Play Games the active social platform.
    			Social.localUser.Authenticate((bool success) => {
    				if (success) {
    					((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID"); 
    				}
    			});
    		}

            GUI.DrawTexture (new Rect(width * ax, height * ay, width/4, height/7), btn_ads);
    		if (GUI.Button (new Rect(width * ax, height * ay, width/4, height/7), string.Empty, mystyle_removead)) {
    			if(Application.platform == RuntimePlatform.Android)
    			{
		            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
    			}
    			else if(Application.platform == RuntimePlatform.IPhonePlayer)
    			{
    				Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
    			}
    			else
    			{
    				Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro");
    			}
    		}
        }
        else
        {
            GUI.DrawTexture(new Rect(width/10, height/6, width*0.8f, height*0.8f), bannerAds);
    		// The close area (x 80–90%, y 17.5–32.5%) lies inside the banner (x 10–90%, y about
    		// 16.7–96.7%). It is tested first, and the else-if keeps a close tap from also opening
    		// the store.
    		if (GUI.Button (new Rect(width/10*8, height/10*1.75f, width/10, height/10*1.5f), string.Empty, guistylenull)) {
    			showAds = false;
    		}
    		else if (GUI.Button (new Rect(width/10, height/6, width*0.8f, height*0.8f), string.Empty, guistylenull)) {
    			showAds = false;
                // Storing 1 makes Start skip the banner on later launches; closing with the small
                // button leaves 0, so the banner returns.
                PlayerPrefs.SetInt("obuutads1", 1);
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.fantasyjump");
    		}
        }
    }
}
