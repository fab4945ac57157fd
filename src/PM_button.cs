/*
 * Draws a home button in the top-right corner while the ocean map or profile view is open.
 * Clicking it plays the attached AudioSource and clears both flags on the GUI_base
 * BasebuttonScript, which lets CheckMarkerScript show marker content again.
 */
using UnityEngine;

public class PM_button : MonoBehaviour {

	BasebuttonScript base_script;
	private Texture2D  HomeA,HomeD;
	private GUIStyle   HomeStyle;
	private Rect 	   HomeRect;
	
	void Start(){
		HomeA    = Resources.Load("Images/GUI/HomeA") as Texture2D;
		HomeD    = Resources.Load("Images/GUI/HomeD") as Texture2D;
		
		HomeStyle = new GUIStyle(); HomeStyle.alignment = TextAnchor.MiddleCenter;
		HomeStyle.normal.background = HomeA;
		// The active background shows the pressed image while the button is held down.
		HomeStyle.active.background = HomeD;
		
		float JoyBgReferX;

		JoyBgReferX = 10;
		float X = Screen.width , Y = Screen.height;
		float x = 0,y = 0;	
		
		X = Screen.width * 0.06f;  Y =  X;
		x =  Screen.width -X*3- JoyBgReferX*4;  y = JoyBgReferX *2;
		
		X = Screen.width * 0.06f; Y = X;
		x = Screen.width - X*2 -JoyBgReferX*3; y = JoyBgReferX *2;
		
		X = Screen.width * 0.06f; Y = X;
		// The last assignment sets the button: a square 6% of screen width, 20 px in from the
		// right and top edges. Example at 1920 wide: X is 115.2, so x is 1784.8 and y is 20.
		x = Screen.width - X-  JoyBgReferX*2 ; y = JoyBgReferX*2; 
		
		HomeRect = new Rect (x, y, X, Y);			    
		}
	
	public void OnGUI()
	{	
		
		GameObject baseObject = GameObject.FindGameObjectWithTag("GUI_base");
		base_script = baseObject.GetComponent<BasebuttonScript>();
		
		if(base_script.OceanMap || base_script.profile){
		   Debug.Log("UG_PMLOG  11111 : " + base_script.OceanMap + base_script.profile);
			if(GUI.Button(HomeRect,"",HomeStyle))
			{						
				audio.Play();
				Debug.Log("UG_PMLOG  22222 : " + base_script.OceanMap + base_script.profile);
				base_script.OceanMap = false;
			 	base_script.profile = false;
			}
		}
	}
}
