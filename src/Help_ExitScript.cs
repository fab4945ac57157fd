/*
 * Draws an immediate-mode overlay with replay, help and home buttons and a two-page help panel.
 * Start loads the textures from Resources, builds styles from them and works out screen-relative
 * rects. OnGUI then asks GetTrackerState, on each pass, which marker is found, picks the Target1
 * object whose ContentIDScript matches it, and enables replay only while that object's "enter"
 * animation is not playing. Button presses set public flags such as replay_onclick and
 * replay_onclick1 for other components to read. help_onclick and PageCnt decide which help page is
 * drawn, and base_script's OceanMap and profile flags hide the top buttons.
 */
using UnityEngine;
using Vuforia;

public class Help_ExitScript : MonoBehaviour
{
	private Texture2D ReplayA;
	private Texture2D ReplayD;
	private Texture2D HelpA;
	private Texture2D HelpD;
	private Texture2D HomeA;
	private Texture2D HomeD;
	
	private Texture2D HelpHome;
	private Texture2D HelpMain;
	private Texture2D HelpRightA;
	private Texture2D HelpRightD;
	private Texture2D HelpLeftA;
	private Texture2D HelpLeftD;
	private Texture2D CloseA;
	private Texture2D CloseD;

	
	private GUIStyle ReplayStyle;
	private GUIStyle bReplayStyle;
	private GUIStyle HelpStyle;
	private GUIStyle HomeStyle;
	private GUIStyle HelpHomeStyle;
	private GUIStyle HelpMainStyle;
	private GUIStyle HelpRightStyle;
	private GUIStyle HelpLeftStyle;
	private GUIStyle CloseStyle;
	
	private Rect ReplayRect;
	private Rect HelpRect;
	private Rect HomeRect;
	private Rect HelpHomeRect;
	private Rect HelpMainRect;
	private Rect HelpRightRect;
	private Rect HelpLeftRect;
	private Rect CloseRect;
	
	/// <summary>
	/// Current help page: only 1 and 2 are drawn. Right moves from 1 to 2, Left from 2 to 1, and
	/// Close resets it to 1.
	/// </summary>
	private int PageCnt = 1;
	
	private GameObject[] Targets;
	private GameObject Target;
	
	private ContentIDScript script_ContentId;
	
	private BasebuttonScript base_script;
	
	public bool help_onclick = false;
	public bool replay_onclick = false;
	
	public bool replay_onclick1 = false;
	
	public bool replay_ing = false;
	
	/// <summary>
	/// Overwritten by GetTrackerState with the pageID of the found marker, then matched against
	/// each Target1 object's ContentIDScript.
	/// </summary>
	public int ContentID;
	
	void Start()
	{
		Targets = GameObject.FindGameObjectsWithTag("Target1");
		
		GetButtonTextureFromResource();
		
		MakeBtnStyle();
		GetButtonRect();
			
	}
	
	public void GetButtonTextureFromResource()
	{		
		// Resources.Load returns null for a path it cannot find, and the as-cast keeps that null,
		// so the matching style state would get no background.
		ReplayA = Resources.Load("Images/GUI/ReplayA") as Texture2D;
		ReplayD = Resources.Load("Images/GUI/ReplayD") as Texture2D;
		HelpA = Resources.Load("Images/GUI/HelpA") as Texture2D;
		HelpD = Resources.Load("Images/GUI/HelpD") as Texture2D;
		HomeA = Resources.Load("Images/GUI/HomeA") as Texture2D;
		HomeD = Resources.Load("Images/GUI/HomeD") as Texture2D;
		HelpHome = Resources.Load("Images/GUI/helpBox_home")as Texture2D;
		HelpMain = Resources.Load("Images/GUI/helpBox_main") as Texture2D;
		HelpRightA = Resources.Load("Images/GUI/helpRight")as Texture2D;
		HelpRightD = Resources.Load("Images/GUI/helpRight_gray")as Texture2D;
		HelpLeftA = Resources.Load("Images/GUI/helpLeft")as Texture2D;
		HelpLeftD = Resources.Load("Images/GUI/helpLeft_gray")as Texture2D;
		CloseA = Resources.Load("Images/GUI/close")as Texture2D;
		CloseD = Resources.Load("Images/GUI/close_gray")as Texture2D;
	}
	
	public void MakeBtnStyle()
	{
		//replay style
		ReplayStyle = new GUIStyle();
		ReplayStyle.alignment = TextAnchor.MiddleCenter;
		ReplayStyle.normal.background = ReplayA;
		ReplayStyle.active.background = ReplayD;

		// Has only a normal background and no active one; it is drawn for an inert replay button
		// while replay is unavailable.
		bReplayStyle = new GUIStyle();
		bReplayStyle.alignment = TextAnchor.MiddleCenter;
		bReplayStyle.normal.background = ReplayD;
		
		//help style
		HelpStyle = new GUIStyle();
		HelpStyle.alignment = TextAnchor.MiddleCenter;
		HelpStyle.normal.background = HelpA;
		HelpStyle.active.background = HelpD;
		
		HomeStyle = new GUIStyle();
		HomeStyle.alignment = TextAnchor.MiddleCenter;
		HomeStyle.normal.background = HomeA;
		HomeStyle.active.background = HomeD;
		
		HelpHomeStyle = new GUIStyle();
		HelpHomeStyle.alignment = TextAnchor.MiddleCenter;
		HelpHomeStyle.normal.background = HelpHome;
		
		HelpMainStyle = new GUIStyle();
		HelpMainStyle.alignment = TextAnchor.MiddleCenter;
		HelpMainStyle.normal.background = HelpMain;
		
		HelpRightStyle = new GUIStyle();
		HelpRightStyle.alignment = TextAnchor.MiddleCenter;
		HelpRightStyle.normal.background = HelpRightA;
		HelpRightStyle.active.background = HelpRightD;
		
		HelpLeftStyle = new GUIStyle();
		HelpLeftStyle.alignment = TextAnchor.MiddleCenter;
		HelpLeftStyle.normal.background = HelpLeftA;
		HelpLeftStyle.active.background = HelpLeftD;
		
		CloseStyle = new GUIStyle();
		CloseStyle.alignment = TextAnchor.MiddleCenter;
		CloseStyle.normal.background = CloseA;
		CloseStyle.active.background = CloseD;
		
	}
	
	public void GetButtonRect()
	{	
		float DistX = 10;
		float tmpWidth = Screen.width;
		float tmpHeight = Screen.height;
		float tmpX = 0f;
		float tmpY = 0f;
		
		// Both help pages fill the whole screen. All rects are computed once in Start from the
		// screen size at that moment.
		HelpHomeRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		HelpMainRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpWidth = Screen.width * 0.06f;
		tmpHeight = tmpWidth;
		// On a 1000-pixel-wide screen each button is 60 wide: Replay at x = 1000-180-40 = 780,
		// Help at 850, Home at 920, with 10-pixel gaps and y = 20.
		tmpX = Screen.width - tmpWidth * 3 - DistX * 4;
		tmpY = DistX * 2;
		
		ReplayRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpWidth = Screen.width * 0.06f;
		tmpHeight = tmpWidth;
		tmpX = Screen.width - tmpWidth * 2 - DistX * 3;
		tmpY = DistX * 2;
		
		HelpRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpWidth = Screen.width * 0.06f;
		tmpHeight = tmpWidth;
		tmpX = Screen.width - tmpWidth - DistX * 2;
		tmpY = DistX * 2;
		
		HomeRect= new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpWidth = Screen.width * 0.14f;
		tmpHeight = Screen.width *0.051f;
		// The right arrow sits near the bottom-right corner: x leaves a 15-pixel margin, and y is
		// 95% of the height left over after the button.
		tmpX = HelpHomeRect.width - tmpWidth - (DistX * 1.5f);
		tmpY = (HelpHomeRect.height - tmpHeight) * 0.95f;
		
		HelpRightRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpX = (DistX * 1.9f);
		
		HelpLeftRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
		tmpWidth = Screen.width * 0.07f;
		tmpHeight = tmpWidth;
		tmpX = DistX * 2;
		// HelpHomeRect.y is 0, so Close lands at (20, 20).
		tmpY = HelpHomeRect.y + (DistX * 2);
		
		CloseRect = new Rect (tmpX, tmpY, tmpWidth, tmpHeight);
		
	}
	
	void Update()
	{
		// Re-read on every frame so that OnGUI sees the current OceanMap and profile flags.
		base_script = GameObject.FindGameObjectWithTag("GUI_base").GetComponent<BasebuttonScript>();
		
	}
	
	public void OnGUI()
	{	
		//get Trackable Target
		if (GetTrackerState())
		{
			// There is no break, so the last match wins. If nothing matches, Target keeps its
			// previous value.
			for (int i=0; i<Targets.Length; i++)
			{
				script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript> ();
				if (ContentID == script_ContentId.ContentID)
				{
					Target = Targets[i];
				}
			}
		}
		//replay OnClick Function
		if(GetTrackerState() == true && !Target.transform.animation.IsPlaying("enter"))
		{
			if(help_onclick == false && !base_script.OceanMap && !base_script.profile){
				if (GUI.Button (ReplayRect,"",ReplayStyle))	
				{
					audio.Play ();
					replay_onclick = true;
					replay_onclick1 = true;
				}	
			}
		}
		
		else{
			if(help_onclick == false && !base_script.OceanMap && !base_script.profile){
				// Empty body: the gray replay button is shown but does nothing.
				if (GUI.Button (ReplayRect,"",bReplayStyle))	
				{
						
				}	
			}
		}
		
		if(help_onclick == false && !base_script.OceanMap && !base_script.profile){
			if (GUI.Button (HomeRect,"",HomeStyle))
			{
				audio.Play ();
				// Loads Menu at once, in the same pass as the sound starts.
				Application.LoadLevel("Menu"); 
			}
		}
		if(help_onclick == false && !base_script.OceanMap && !base_script.profile){
			if (GUI.Button (HelpRect,"",HelpStyle))
			{
				// From the next pass on, the three top buttons are hidden until Close clears this
				// flag.
				help_onclick = true;
				audio.Play ();
			}
		}
		
		if(help_onclick == true)
		{
			if(PageCnt == 1){
				GUI.Label(HelpHomeRect,"", HelpHomeStyle);
				
				if(GUI.Button(HelpRightRect,"",HelpRightStyle))
				{
					audio.Play();
					PageCnt++;
				}
			}
			
			// This check follows the page-1 block, so a Right press moves to page 2 and draws it
			// in the same pass.
			if(PageCnt == 2){
				GUI.Label(HelpMainRect,"",HelpMainStyle);
				
				if(GUI.Button(HelpLeftRect,"",HelpLeftStyle))
				{
					audio.Play();
					PageCnt--;
				}
				
				if(GUI.Button(CloseRect,"",CloseStyle))
				{
					audio.Play ();
					help_onclick = false;
					PageCnt = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Scans objects tagged "Target", not "Target1", and returns true for the first one whose
	/// handler has markerfindFlag set, storing its pageID in ContentID. When it returns false,
	/// ContentID is left unchanged.
	/// </summary>
	public bool GetTrackerState()
	{
		GameObject[] Targets;
		DefaultTrackableEventHandler trackStatus;
		
		Targets = GameObject.FindGameObjectsWithTag ("Target");
		
		foreach (GameObject ContentId in Targets)
		{
			trackStatus = ContentId.GetComponentInChildren<DefaultTrackableEventHandler>();
			if (trackStatus.markerfindFlag == true)
			{
				ContentID = trackStatus.pageID;
				return true;
			}
		}		
		
		return false;
	}
	
}
