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
	
	int changeHero;
	int changeAds;
	
	bool showAds = false;
	public Texture2D bannerSpiderjump;
	Texture2D bannerAds;
	public GUIStyle guistylenull;
	
	void Start()
	{
		PlayGamesPlatform.Activate();

		if (!PlayerPrefs.HasKey("obuutads1"))
		{
			PlayerPrefs.SetInt("obuutads1", 0);
		}
		else
		{
			changeHero = PlayerPrefs.GetInt("obuutads1");
			if(changeHero <= 0)
			{
				showAds = true;
			}
			bannerAds = bannerSpiderjump;
		}
	}
	
	void OnGUI()
	{
		var mWxu = Screen.width;
		var mHxu = Screen.height;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bg);
		if(!showAds)
        {
            GUI.DrawTexture (new Rect(mWxu * tx, mHxu * ty, mWxu * tw, mHxu * th), title);
            GUI.DrawTexture (new Rect(mWxu * px, mHxu * py, mWxu/3, mHxu/6), btn_play);
    		if (GUI.Button (new Rect(mWxu * px, mHxu * py, mWxu/3, mHxu/6), string.Empty, mystyle_play)) {
                Application.LoadLevel("Main");
    		}
    		
            GUI.DrawTexture (new Rect(mWxu * rx, mHxu * ry, mWxu/7, mHxu/8), btn_rate);
    		if (GUI.Button (new Rect(mWxu * rx, mHxu * ry, mWxu/7, mHxu/8), string.Empty, mystyle_rate)) {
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
    		
            GUI.DrawTexture (new Rect(mWxu * sx, mHxu * sy, mWxu/7, mHxu/8), btn_score);
    		if (GUI.Button (new Rect(mWxu * sx, mHxu * sy, mWxu/7, mHxu/8), string.Empty, mystyle_rate)) {
    			Social.localUser.Authenticate((bool success) => {
    				if (success) {
    					((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID"); 
    				}
    			});
    		}

            GUI.DrawTexture (new Rect(mWxu * ax, mHxu * ay, mWxu/4, mHxu/7), btn_ads);
    		if (GUI.Button (new Rect(mWxu * ax, mHxu * ay, mWxu/4, mHxu/7), string.Empty, mystyle_removead)) {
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
            GUI.DrawTexture(new Rect(0 + (mWxu/10), 0 + (mHxu/6), mWxu*0.8f, mHxu*0.8f), bannerAds);
    		if (GUI.Button (new Rect(mWxu/10*8, mHxu/10*1.75f, mWxu/10, mHxu/10*1.5f), string.Empty, guistylenull)) {
    			showAds = false;
    		}
    		else if (GUI.Button (new Rect(0 + (mWxu/10), 0 + (mHxu/6), mWxu*0.8f, mHxu*0.8f), string.Empty, guistylenull)) {
    			showAds = false;
                PlayerPrefs.SetInt("obuutads1", 1);
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellerex.fantasyjump");
    		}
        }
    }
}
