/*
 * Runs the main menu. A touch on the object tagged "Start" plays this object's sound and start
 * animation. It then either shows a two-page start help or, after 0.2 seconds, loads the "Loading"
 * scene. A separate help button opens the same two pages as an overlay. PlayerPrefs key
 * "TargetNum" decides whether the start help appears: 1 shows it, 2 skips it, and the help's check
 * box writes 2. Update handles the Start touch and OnGUI draws buttons and pages. PageCnt is
 * shared by both help views.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu_Button : MonoBehaviour 
{
	Ray ray;
	RaycastHit hit;
	
	private readonly string ANI_START = "start";
	private readonly string ANI_HELP = "help";
				
	// Help 기능
	private Texture2D HelpA;
	private Texture2D HelpD;
	private Texture2D HelpHome;
	private Texture2D HelpMain;
	private Texture2D CloseA;
	private Texture2D CloseD;
	private Texture2D HelpRightA;
	private Texture2D HelpRightD;
	private Texture2D HelpLeftA;
	private Texture2D HelpLeftD;
	private Texture2D CheckBoxA;
	private Texture2D CheckBoxD;

	private GUIStyle HelpStyle;
	private GUIStyle HelpHomeStyle;
	private GUIStyle HelpMainStyle;
	private GUIStyle HelpRightStyle;
	private GUIStyle HelpLeftStyle;
	private GUIStyle CloseStyle;
	private GUIStyle CheckBoxStyle;

	private Rect HelpRect;
	private Rect HelpHomeRect;
	private Rect HelpMainRect;
	private Rect CloseRect;
	private Rect HelpRightRect;
	private Rect HelpLeftRect;
	private Rect CheckBoxRect;

	private int PageCnt = 1;
	/// <summary>
	/// The value written to PlayerPrefs when the check box is pressed. A stored 2 means the start
	/// help is skipped.
	/// </summary>
	private int HelpOnOff_toggle = 1;
	private int HelpOnOff_select = 1;
	/// <summary>
	/// True while the help shown after Start is on screen. Only its second page leads on to the
	/// next scene.
	/// </summary>
	private bool Starting_Help = false;
	
	/// <summary>
	/// True while the overlay opened by the help button is shown. Update ignores touches on Start
	/// during that time.
	/// </summary>
	public bool help_onclick = false;
	

	
	void Start () 
	{	
		HelpOnOff_select = PlayerPrefs.GetInt ("TargetNum");
		
		Debug.Log ("UG_MenuButton : " + HelpOnOff_select);
		// GetInt gives 0 when the key was never saved. So a first launch, like any value other
		// than 1 or 2, ends up as 1 and the start help is shown.
		if(HelpOnOff_select != 1 && HelpOnOff_select != 2)
		{
			HelpOnOff_select = 1;
		}
		Debug.Log ("UG_MenuButton : " + HelpOnOff_select);
		
		
		SetAnimationPlayMode();			// 애니메이션 WrapMode 설정
		transform.audio.loop = false;
		transform.audio.Stop();
		
		HelpA = Resources.Load("Images/GUI/HelpA") as Texture2D;
		HelpD = Resources.Load("Images/GUI/HelpD") as Texture2D;
		HelpHome = Resources.Load("Images/GUI/helpBox_home") as Texture2D;
		HelpMain = Resources.Load("Images/GUI/helpBox_main") as Texture2D;
		CloseA = Resources.Load("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load("Images/GUI/close_gray") as Texture2D;
		HelpRightA = Resources.Load("Images/GUI/helpRight") as Texture2D;
		HelpRightD = Resources.Load("Images/GUI/helpRight_gray") as Texture2D;
		HelpLeftA = Resources.Load("Images/GUI/helpLeft") as Texture2D;
		HelpLeftD = Resources.Load("Images/GUI/helpLeft_gray") as Texture2D;
		CheckBoxA = Resources.Load("Images/GUI/HelpoffA") as Texture2D;
		CheckBoxD = Resources.Load("Images/GUI/HelpoffD") as Texture2D;
		
		HelpStyle = new GUIStyle();
		HelpStyle.alignment = TextAnchor.MiddleCenter;
		HelpStyle.normal.background = HelpA;
		HelpStyle.active.background = HelpD;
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
		CheckBoxStyle = new GUIStyle();
		CheckBoxStyle.alignment = TextAnchor.MiddleCenter;
		CheckBoxStyle.normal.background = CheckBoxA;
		CheckBoxStyle.active.background = CheckBoxD;

		//도움말 Help
		float offset = 10f;
		float Helpwidth = Screen.width;
		float Helpheight = Screen.height;
		float Helpy = 0f;
		float Helpx = 0f;
		HelpHomeRect = new Rect(Helpy, Helpx, Helpwidth, Helpheight);
		HelpMainRect = new Rect(Helpy, Helpx, Helpwidth, Helpheight);
		
		
		
		// On a 1000-pixel-wide screen the help button is 60 pixels square at x 920, y 20, keeping
		// 20 pixels from the top right corner.
		Helpwidth = Screen.width*0.06f;
		Helpheight = Helpwidth;
		Helpx = Screen.width-Helpwidth-offset*2;
		Helpy = offset*2;
		HelpRect = new Rect(Helpx, Helpy, Helpwidth, Helpheight);
		
		Helpwidth = Screen.width*0.14f;
		Helpheight = Screen.width*0.051f;
		// The arrows are 14% of the screen wide and sit near the bottom. With a 1000-pixel width,
		// the right arrow's left edge is at 845 and the left arrow's at 19.
		Helpx = HelpHomeRect.width-Helpwidth-offset*1.5f;
		Helpy = (HelpHomeRect.height-Helpheight)*0.95f;
		HelpRightRect = new Rect(Helpx, Helpy, Helpwidth, Helpheight);
		Helpx = offset*1.9f;
		HelpLeftRect = new Rect(Helpx, Helpy, Helpwidth, Helpheight);
		
		Helpwidth = Screen.width*0.07f;
		Helpheight = Helpwidth;
		Helpx = offset*2;
		Helpy = HelpHomeRect.y+offset*2;
		CloseRect = new Rect(Helpx, Helpy, Helpwidth, Helpheight);
		
		Helpwidth = Screen.width*0.21f;
		Helpheight = Screen.width*0.04f;
		// The check box's left edge is a fixed 75 pixels left of screen center, whatever its
		// width.
		Helpx = Screen.width/2-75;
		Helpy = (HelpHomeRect.height-Helpheight)*0.95f;
		CheckBoxRect = new Rect(Helpx, Helpy, Helpwidth, Helpheight);
	}
	
	void SetAnimationPlayMode()
	{		
		// Once makes the start clip end at its last frame. Stop then halts every clip, so nothing
		// plays until Start is touched.
		transform.animation[ANI_START].wrapMode = WrapMode.Once;
		transform.animation.Stop();
	}
	
	void Update () 
	{
		{
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch (0).phase == TouchPhase.Began)
				{
					// Each GetClickObject call casts its own ray from the first touch, so the null
					// check and the tag test raycast separately.
					if(GetClickObject() != null  &&  !help_onclick)
					{
						switch(GetClickObject().tag)
						{
							case "Start":					// start 시작.
							transform.audio.Play();
							transform.animation.Play(ANI_START);
							Debug.Log ("UG_MenuButton Start: " + HelpOnOff_select);
							
							
							if(HelpOnOff_select == 1)
							{
								Starting_Help = true;
							}
							else
							{
								StartCoroutine(MoveToScene());
							}
							
							break;
						}
						
					}
				}
			}
		}
	}
	
	GameObject GetClickObject()
	{	
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				// The ray is for the first touch, the one whose Began phase Update checks.
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			}
			
	        if(Physics.Raycast(ray, out hit, Mathf.Infinity))
	            return hit.transform.gameObject;
	
	        return null;
		}
		return null;
	}
	
	
	private void OnGUI()
	{
		//도움말
		if (!help_onclick == true)
		{			
			if (GUI.Button(HelpRect, string.Empty,HelpStyle))
			{
				help_onclick = true;
				transform.audio.Play();
			}
		}
		
		if(help_onclick == true)
		{
			// The page checks are separate ifs rather than else-if, so a page change made by a
			// button is drawn in the same pass.
			if(PageCnt == 1)
			{
				GUI.Label (HelpHomeRect, string.Empty,HelpHomeStyle);
				if(GUI.Button(HelpRightRect, string.Empty, HelpRightStyle))
				{
					transform.audio.Play();
					PageCnt++;
				}
			}
			if(PageCnt == 2)
			{
		
				GUI.Label (HelpMainRect,string.Empty,HelpMainStyle);
				
				if(GUI.Button(HelpLeftRect, string.Empty, HelpLeftStyle))
				{
					transform.audio.Play();
					PageCnt--;
				}
				
				if(GUI.Button (CloseRect, string.Empty, CloseStyle))
				{
					transform.audio.Play();
					help_onclick = false;
					// Closing resets to page 1, so the next opening starts there.
					PageCnt = 1;
				}
			}
		}
		
		if(Starting_Help == true)
		{
			if(PageCnt == 1)
			{
				GUI.Label (HelpHomeRect, string.Empty,HelpHomeStyle);
				if(GUI.Button(HelpRightRect, string.Empty, HelpRightStyle))
				{
					transform.audio.Play();
					PageCnt++;
				}
			}
			if(PageCnt == 2)
			{
				GUI.Label (HelpMainRect,string.Empty,HelpMainStyle);
				if(GUI.Button(HelpLeftRect, string.Empty, HelpLeftStyle))
				{
					transform.audio.Play();
					PageCnt--;
				}
				
				// Storing 2 makes later launches skip the start help; the next scene then loads
				// just as with the start button.
				if(GUI.Button(CheckBoxRect, string.Empty, CheckBoxStyle))
				{
					transform.audio.Play();
					HelpOnOff_toggle = 2;
					PlayerPrefs.SetInt("TargetNum", HelpOnOff_toggle);
					Starting_Help = false;
					Debug.Log ("UG_MenuButton HelpOnOff_toggle_2 : " + HelpOnOff_toggle);
					StartCoroutine(MoveToScene());
				}
				
				
				if(GUI.Button(HelpRightRect, string.Empty, HelpRightStyle))			// start
				{
					transform.audio.Play();
					StartCoroutine(MoveToScene());
				}
			}
		}
	}
	
	/// <summary>
	/// Waits 0.2 seconds, then replaces the current scene with the one named "Loading".
	/// </summary>
	IEnumerator MoveToScene()
	{
		yield return new WaitForSeconds ( 0.2f );
		Application.LoadLevel("Loading");
	}
}
