/*
 * Draws a full-screen background with four image buttons placed at fractions of the screen size.
 * The try-again button loads StartScene, while the rate, score and share buttons only log.
 */
using UnityEngine;

public class Control_layout : MonoBehaviour {

	public Texture2D bg;
	public GUIStyle mystyle_rate;

	public Texture2D btn_rate;
	public Texture2D btn_score;
	public Texture2D btn_share;
	public Texture2D btn_tryagain;

	public float rx;
	public float ry;
	public float sx;
	public float sy;
	public float shx;
	public float shy;
	public float tx;
	public float ty;



	void OnGUI()
	{
		int w1 = Screen.width;
		int h1 = Screen.height;
				
		GUI.DrawTexture(new Rect(0,0,w1,h1),bg);
		
		
		// Each button draws its texture, then lays an unlabelled GUI.Button over the same rect to
		// catch the click; rx 0.5 on a 1000-pixel-wide screen puts the left edge at x 500.
		GUI.DrawTexture(new Rect(w1*rx,h1*ry,w1/7,h1/8),btn_rate);
		
		if(GUI.Button(new Rect(w1*rx,h1*ry,w1/7,h1/8),"",mystyle_rate))
		{
			Debug.Log("rate active!");
		}
		
		GUI.DrawTexture(new Rect(w1*sx,h1*sy,w1/7,h1/8),btn_score);
		if(GUI.Button(new Rect(w1*sx,h1*sy,w1/7,h1/8),"",mystyle_rate))
		{
			Debug.Log("score active!");
		}




	

		GUI.DrawTexture(new Rect(w1*shx,h1*shy,w1/7,h1/8),btn_share);
				if(GUI.Button(new Rect(w1*shx,h1*shy,w1/7,h1/8),"",mystyle_rate))
				{
					Debug.Log("score active!");
				}



		GUI.DrawTexture(new Rect(w1*tx,h1*ty,w1/3,h1/6),btn_tryagain);
		if(GUI.Button(new Rect(w1*tx,h1*ty,w1/3,h1/6),"",mystyle_rate))
		{
			Application.LoadLevel("StartScene");
		}
	
	}
}
