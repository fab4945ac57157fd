/*
 * Draws a loading bar while the "Main" scene loads asynchronously. Start sizes the bar, its
 * background and an icon from the screen and texture sizes, then starts StartLoad, which sets
 * async. OnGUI shrinks the bar with async.progress and keeps drawing until a counter of calls made
 * after the load is done reaches DELAY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour
{
	private Texture2D loadbar;
	private Texture2D loadbarbg;
	private Texture2D loadbaricon;
	
	private Rect barRect;
	private Rect barFullRect;
	private Rect barbgRect;
	private Rect bariconRect;
	private GUIStyle barStyle;
	private GUIStyle barbgStyle;
	private GUIStyle bariconStyle;
	
	private bool isLoadScene = false;
	public AsyncOperation async = null;
	/// <summary>
	/// Number of OnGUI calls after the load finishes before drawing stops. OnGUI can run more than
	/// once per frame, so this is not a frame count.
	/// </summary>
	private int DELAY = 60;
	public int complete;
	
	void Awake() {
	}
	
	
	// Use this for initialization
	void Start () 
	{
		float bar_x = (Screen.width - Screen.width * 0.5f) / 10;
		float bar_y = Screen.height / 2 + Screen.height * 0.015f;
		float barbg_x =  (Screen.width - Screen.width * 0.5f) / 4;
		float barbg_y = Screen.height / 2;
		float bar_width = Screen.width * 0.8f;
		float bar_height = Screen.height * 0.065f;
		float barbg_width = Screen.width * 0.75f;
		float barbg_height = Screen.height * 0.1f;
		
		loadbar = Resources.Load("Images/GUI/bar") as Texture2D;
		loadbarbg = Resources.Load("Images/GUI/bar_bg") as Texture2D;
		loadbaricon = Resources.Load("Images/GUI/bar_icon") as Texture2D;
		float iconRatio = (float)loadbaricon.width/(float)loadbaricon.height;
		float big_x = Screen.width * 0.2f;
		float big_y = big_x / iconRatio;
		
		barStyle = new GUIStyle();
		barStyle.alignment = TextAnchor.MiddleCenter;
		barStyle.normal.background = loadbar;
		
		barbgStyle = new GUIStyle();
		barbgStyle.alignment = TextAnchor.MiddleCenter;
		barbgStyle.normal.background = loadbarbg;
		
		bariconStyle = new GUIStyle();
		bariconStyle.alignment = TextAnchor.MiddleCenter;;
		bariconStyle.normal.background = loadbaricon;
		
		barRect = new Rect(bar_x, bar_y, bar_width, bar_height);
		barFullRect = barRect;
		barbgRect = new Rect(barbg_x, barbg_y, barbg_width, barbg_height);
		bariconRect = new Rect(bar_x, bar_y-barbg_height/2, big_x, big_y);
		
		// The coroutine runs up to its first yield inside this call, so async is already set when
		// OnGUI first reads it.
		StartCoroutine("StartLoad", "Main");
	}
	
	void Update() 
	{
	}
	
	IEnumerator StartLoad(string scene)
	{
		// isLoadScene keeps a second call from starting another load.
		if(isLoadScene == false)
		{
			isLoadScene = true;
			async = Application.LoadLevelAsync(scene);				// 현재 scene, 다음 scene 겹쳐서 load.
			while(!async.isDone)
			{
				yield return true;
			}
		}
	}
		
	private void OnGUI()
	{
		if(async.isDone)
		{
			complete++;
			
			if(complete > DELAY) 
			{
				complete = DELAY;
			}
		}
		
		if(complete < DELAY)
		{
			GUI.depth = -10;
			GUI.Label (barbgRect, string.Empty, barbgStyle);
			
			if(isLoadScene)
			{
				// barRect is worked out from the full bar on every OnGUI call, so x and width
				// follow the load's progress.
				barRect.x = barFullRect.x + barFullRect.width*async.progress;
				// With a 1000-pixel screen, bar_x is 50 and the full width is 800. At progress
				// 0.25, x becomes 250 and width 600, so the left edge moves right while the right
				// edge stays at 850. The icon then sits at 250 - 130 = 120.
				barRect.width = barFullRect.width - barFullRect.width*async.progress;
				bariconRect.x = barRect.x - Screen.width*0.13f;
				
				GUI.Label (barRect, string.Empty, barStyle);
				GUI.Label (bariconRect, string.Empty, bariconStyle);
			}
		}
	}
	
}
