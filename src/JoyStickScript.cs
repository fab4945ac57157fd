/*
 * Draws an on-screen virtual joystick in the lower-left corner and turns the pointer position into
 * a length, an angle and a quadrant code that other scripts can read from the public fields. On
 * every OnGUI pass it reads the help, photo, ocean-map and profile flags from the tagged GUI
 * objects. It shows the stick only when none of those flags is set and GetTrackerState allows it.
 * GetTrackerState scans the Target-tagged objects for a found marker, checks the fifteen target
 * animations, and writes Istracking, which OnGUI reads right after the call. Start must run first,
 * since it builds the rectangles, styles and GlobalScript references that both later methods use.
 */
using UnityEngine;
using Vuforia;

public class JoyStickScript : MonoBehaviour {	
	//JoyStick Panel
	private Texture2D JoyBg,JoyMainA, JoyMainD, JoyHide;
	private GUIStyle  JoyBgStyle, JoyMainStyle, JoyHideStyle;
	private Rect      JoyBgRect, JoyMainRect, JoyHideRect;
	private Vector2   JoyCenter, JoyBgHalf, JoyMainHalf, JoyMainMove;
	private float     MaxLength;
	public float      MoveLength;
	public bool       touchIn;
	/// <summary>
	/// Set by GetTrackerState: true once a found marker is met in the current scan, false after a
	/// scan that found none. OnGUI uses it to tell a found but blocked marker apart from no marker
	/// at all.
	/// </summary>
	private bool	  Istracking;
	
	//=========================
	//Content Scripts
	//=========================	
	public GameObject Target1;
	public GameObject Target2;
	public GameObject Target3;
	public GameObject Target4;
	public GameObject Target5;
	public GameObject Target6;
	public GameObject Target7;
	public GameObject Target8;
	public GameObject Target9;
	public GameObject Target10;
	public GameObject Target11;
	public GameObject Target12;
	public GameObject Target13;
	public GameObject Target14;
	public GameObject Target15;	
		
	/// <summary>
	/// Filled in Start from the matching TargetN objects; GetTrackerState reads their PlayIndex to
	/// decide whether the stick may show.
	/// </summary>
	GlobalScript_1  script1;
	GlobalScript_2  script2;
	GlobalScript_3  script3;
	GlobalScript_4  script4;
	GlobalScript_5  script5;
	GlobalScript_6  script6;
	GlobalScript_7  script7;
	GlobalScript_8  script8;
	GlobalScript_9  script9;
	GlobalScript_10 script10;
	GlobalScript_11 script11;
	GlobalScript_12 script12;
	GlobalScript_13 script13;
	GlobalScript_14 script14;
	GlobalScript_15 script15;
	
	CheckMarkerScript checkMarkerScript;
	
	// Pass Values
	private Vector2 diffMoveLength;
	private Vector2 overMoveLength;
	public  float MoveAtan;
	public  float MoveAngle;
	/// <summary>
	/// JoyState is the quadrant of the touch, counted counter-clockwise from the upper right: 1
	/// upper right, 2 upper left, 3 lower left, 4 lower right. MoveAngle is in degrees from the
	/// rightward axis, with screen-up as positive, ranging 0 to 360.
	/// </summary>
	public  int JoyState;
	public bool defaultAngle = true;

	// Initialization
	void Start () {		
		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		// Sizes scale with the screen, and the centre is in GUI coordinates with y growing
		// downward. Example on 1920x1080: centre (288, 918), background half-size 135, knob
		// half-size 54.
		JoyCenter.x =  Screen.width * 0.15f; JoyCenter.y =  Screen.height * 0.85f;
		JoyBgHalf.x =  Screen.height * 0.125f;  JoyBgHalf.y =  Screen.height * 0.125f;
		JoyMainHalf.x =  Screen.height * 0.05f; JoyMainHalf.y =  Screen.height * 0.05f;		
		// Largest knob offset from the centre, 8.75% of screen height (94.5 px on a 1080-high
		// screen). A press farther out than this does not grab the stick.
		MaxLength = Screen.height * 0.0875f;
		
		JoyBg     = Resources.Load("Images/GUI/JoyBg") as Texture2D;
		JoyMainA = Resources.Load("Images/GUI/JoyMainA") as Texture2D;
		JoyMainD = Resources.Load("Images/GUI/JoyMainD") as Texture2D;
		JoyHide = Resources.Load("Images/GUI/JoyHide") as Texture2D;
		
		JoyBgStyle = new GUIStyle(); JoyBgStyle.alignment = TextAnchor.MiddleCenter;
		JoyBgStyle.normal.background = JoyBg;
		JoyBgRect = new Rect(JoyCenter.x - JoyBgHalf.x, JoyCenter.y - JoyBgHalf.y, 
							 JoyBgHalf.x * 2, JoyBgHalf.y * 2);
		
		JoyHideStyle = new GUIStyle(); JoyHideStyle.alignment = TextAnchor.MiddleCenter;
		JoyHideStyle.normal.background = JoyHide;
		JoyHideRect = new Rect(JoyCenter.x - JoyBgHalf.x, JoyCenter.y - JoyBgHalf.y, 
							 JoyBgHalf.x * 2, JoyBgHalf.y * 2);
		
		JoyMainStyle = new GUIStyle(); JoyMainStyle.alignment = TextAnchor.MiddleCenter;
		JoyMainStyle.normal.background = JoyMainA;
		JoyMainRect = new Rect(JoyCenter.x - JoyMainHalf.x, JoyCenter.y - JoyMainHalf.y, 
							   JoyMainHalf.x * 2, JoyMainHalf.y * 2);
		
		// Each pass of the loop hits exactly one case, so this fetches the GlobalScript_N
		// component from TargetN for N from 1 to 15.
		for(int i =1; i<=15; i++)
		{
			switch(i) {
			  case 1:
			  	script1  = Target1.GetComponent<GlobalScript_1>();
				break;
			  case 2:
			   	script2  = Target2.GetComponent<GlobalScript_2>();
				break;
			  case 3:
			 	script3  = Target3.GetComponent<GlobalScript_3>();
				break;
			  case 4:
			 	script4  = Target4.GetComponent<GlobalScript_4>();
				break;
			  case 5:
			   	script5  = Target5.GetComponent<GlobalScript_5>();
				break;
			  case 6:
			   	script6  = Target6.GetComponent<GlobalScript_6>();
				break;
			  case 7:
			   	script7  = Target7.GetComponent<GlobalScript_7>();
				break;
			  case 8:
			   	script8  = Target8.GetComponent<GlobalScript_8>();
				break;
			  case 9:
			   	script9  = Target9.GetComponent<GlobalScript_9>();
				break;
			  case 10:
			   	script10  = Target10.GetComponent<GlobalScript_10>();
				break;
			  case 11:
			   	script11  = Target11.GetComponent<GlobalScript_11>();
				break;
			  case 12:
			   	script12  = Target12.GetComponent<GlobalScript_12>();
				break;
			  case 13:
			   	script13  = Target13.GetComponent<GlobalScript_13>();
				break;
			  case 14:
			   	script14  = Target14.GetComponent<GlobalScript_14>();
				break;
			  case 15:
			   	script15  = Target15.GetComponent<GlobalScript_15>();
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Input.mousePosition measures y up from the bottom, while GUI rectangles measure y down from
	/// the top, so every y below is converted as Screen.height minus the mouse y.
	/// </summary>
	void OnGUI() {		
				
		GameObject EventObject = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript script =  EventObject.GetComponent<Help_ExitScript>();
		
		GameObject baseObject = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript =  baseObject.GetComponent<BasebuttonScript>();
		
			// Any open overlay (help, photo, ocean map or profile) suppresses the stick entirely,
			// with no drawing and no state reset.
			if(!script.help_onclick && !baseScript.photo_Show  && !baseScript.OceanMap && !baseScript.profile){

				if(GetTrackerState()) {
					GUI.Label (JoyBgRect, "", JoyBgStyle);
					// On the press frame the stick is grabbed only when the press lands within
					// MaxLength of the centre; a press outside resets it.
					if(Input.GetMouseButtonDown(0) ) {						
						JoyMainMove = Input.mousePosition;
						
						MoveLength  = Mathf.Sqrt((JoyMainMove.x-JoyCenter.x) * (JoyMainMove.x-JoyCenter.x) + 
												 (Screen.height-JoyMainMove.y-JoyCenter.y) * (Screen.height-JoyMainMove.y-JoyCenter.y));

						if(MoveLength < MaxLength) {
							touchIn = true;
							defaultAngle = false;
							JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
							JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y;
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							// The texture swap comes after the Label call, so the pressed knob
							// image shows from the next draw on.
							JoyMainStyle.normal.background = JoyMainD;					
							diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
							diffMoveLength.y = Screen.height - JoyMainMove.y - JoyCenter.y;
							// Mathf.Atan only returns -90 to 90 degrees, so the sign tests below
							// place the angle in its true quadrant. When diffMoveLength.x is 0 the
							// division gives an infinity, and Atan returns plus or minus 90
							// degrees.
							MoveAtan  = Mathf.Atan(diffMoveLength.y/diffMoveLength.x);
							MoveAngle = MoveAtan/Mathf.PI*180;	
							
							// The tests use >= and <=, so a touch exactly on an axis takes the
							// first branch that matches. Example: offset (30, -30), up and right,
							// gives Atan -45, so MoveAngle is 45 and JoyState is 1. Offset (-30,
							// 30), down and left, gives -45, so MoveAngle is 225 and JoyState is
							// 3.
							if(diffMoveLength.x >= 0 && diffMoveLength.y >=0) {
								JoyState = 4; MoveAngle = 360 - MoveAngle;
							} 
							else if(diffMoveLength.x <= 0 && diffMoveLength.y >=0) {
								JoyState = 3; MoveAngle = 180 + Mathf.Abs(MoveAngle);
							} 
							else if(diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
								MoveAngle = Mathf.Abs(MoveAngle); JoyState = 1;
							} 
							else if(diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
								MoveAngle = 180 - MoveAngle; JoyState = 2;
							} 
						}
						else {
							ResetJoyStick();
						}
					}
					else if(Input.GetMouseButtonUp(0)) {
						// Releasing always recentres the knob and restores the idle texture.
						ResetJoyStick();
					}
					else if(touchIn) {
						// Drag frames after a successful grab: the knob follows the pointer, and
						// length and angle are recomputed each pass.
						JoyMainMove = (Vector2)Input.mousePosition;
						MoveLength = Mathf.Sqrt((JoyMainMove.x-JoyCenter.x) * (JoyMainMove.x-JoyCenter.x) + 
												(Screen.height-JoyMainMove.y-JoyCenter.y) * (Screen.height-JoyMainMove.y-JoyCenter.y));
						diffMoveLength.x = JoyMainMove.x - JoyCenter.x;
						diffMoveLength.y = Screen.height - JoyMainMove.y - JoyCenter.y;
						MoveAtan         = Mathf.Atan(diffMoveLength.y/diffMoveLength.x);
						MoveAngle        = MoveAtan/Mathf.PI*180;
						touchIn          = true;
						if(MoveLength > MaxLength) {
							// Clamps the knob to the circle of radius MaxLength along the pointer
							// direction. Because Atan only covers the right half-plane, the offset
							// is negated for pointers left of the centre. Example: a pointer
							// straight left gives Atan of -0, so (MaxLength, -0) flips to
							// (-MaxLength, 0).
							overMoveLength.x =  Mathf.Cos(MoveAtan) * MaxLength;
							overMoveLength.y =  Mathf.Sin(MoveAtan) * MaxLength;					
							if(diffMoveLength.x >= 0 && diffMoveLength.y >=0) { // 1 blank 
							} else if(diffMoveLength.x <= 0 && diffMoveLength.y >=0) { // 2
								overMoveLength.x = -overMoveLength.x;
								overMoveLength.y =  overMoveLength.y * -1.0f;
							} else if(diffMoveLength.x >= 0 && diffMoveLength.y <= 0) { // 3
							} else if(diffMoveLength.x <= 0 && diffMoveLength.y <= 0) { // 4
								overMoveLength.x = -overMoveLength.x;
								overMoveLength.y =  overMoveLength.y * -1.0f;
							}						
							JoyMainRect.x = JoyCenter.x + overMoveLength.x - JoyMainHalf.x;
							JoyMainRect.y = JoyCenter.y + overMoveLength.y - JoyMainHalf.y;
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							JoyMainStyle.normal.background = JoyMainD; 					
							// Reports the clamped value, so MoveLength never exceeds MaxLength
							// while dragging.
							MoveLength = MaxLength;
						} else {
							JoyMainRect.x = JoyMainMove.x - JoyMainHalf.x;
							JoyMainRect.y = Screen.height - JoyMainMove.y - JoyMainHalf.y;
							GUI.Label(JoyMainRect, "", JoyMainStyle);
							JoyMainStyle.normal.background = JoyMainD;
						}						
							
						// Same quadrant and angle mapping as on the press frame.
						if(diffMoveLength.x >= 0 && diffMoveLength.y >=0) {
							JoyState = 4; MoveAngle = 360 - MoveAngle;
						} else if(diffMoveLength.x <= 0 && diffMoveLength.y >=0) {
							JoyState = 3; MoveAngle = 180 + Mathf.Abs(MoveAngle);
						} else if(diffMoveLength.x >= 0 && diffMoveLength.y <= 0) {
							JoyState = 1;
							MoveAngle = Mathf.Abs(MoveAngle);
						} else if(diffMoveLength.x <= 0 && diffMoveLength.y <= 0) {
							JoyState = 2; MoveAngle = 180 - MoveAngle; 
						}	
					} else {
						// No press, release or drag on this pass, so the knob is held at rest.
						ResetJoyStick();
					}
				} else {
					// Istracking was just written by GetTrackerState, so the greyed image shows
					// only when a marker is found but a playing animation blocks the stick. With
					// no marker nothing is drawn, and the drag state is cleared without touching
					// the knob texture.
					if(Istracking){ GUI.Label (JoyHideRect, "", JoyHideStyle);}
					touchIn = false;
					MoveLength = 0;
					JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
					JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
				}
			}	
	}	
	/// <summary>
	/// Recentres the knob, ends any drag, draws the knob once, and then sets the idle texture for
	/// later draws.
	/// </summary>
	void ResetJoyStick() {
		touchIn = false;
		MoveLength = 0;
		JoyMainRect.x = JoyCenter.x - JoyMainHalf.x;
		JoyMainRect.y = JoyCenter.y - JoyMainHalf.y;
		GUI.Label(JoyMainRect, "", JoyMainStyle);
		JoyMainStyle.normal.background = JoyMainA;		
	}
	
	//JoyStick Motion
	private bool GetTrackerState() {		
		// Only the first Target-tagged object whose handler reports a found marker is judged.
		// Targets checked before it that are not found set Istracking to false. When no target is
		// found, the method returns false.
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");

			foreach(GameObject Contents in targets ){
				DefaultTrackableEventHandler TargetEvent = Contents.GetComponentInChildren<DefaultTrackableEventHandler>();
			
				if(TargetEvent.markerfindFlag){
					Istracking = true;
					// Fast path: if the found page's script has PlayIndex 0 or 1 and its target is
					// playing the wait or walk clip, the stick is allowed at once. Any other case,
					// including a pageID outside 1 to 15, falls through to the checks below.
					switch(TargetEvent.pageID) 
					{ 
						case 1:
						if(script1.PlayIndex == 0 || script1.PlayIndex == 1){
							if(Target1.transform.animation.IsPlaying("wait") || Target1.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 2:
						if(script2.PlayIndex == 0 || script2.PlayIndex == 1){
							if(Target2.transform.animation.IsPlaying("wait") || Target2.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 3:
						if(script3.PlayIndex == 0 || script3.PlayIndex == 1){
							if(Target3.transform.animation.IsPlaying("wait") || Target3.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 4:
						if(script4.PlayIndex == 0 || script4.PlayIndex == 1){
							if(Target4.transform.animation.IsPlaying("wait") || Target4.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 5:
						if(script5.PlayIndex == 0 || script5.PlayIndex == 1){
							if(Target5.transform.animation.IsPlaying("wait") || Target5.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 6:
						if(script6.PlayIndex == 0 || script6.PlayIndex == 1){
							if(Target6.transform.animation.IsPlaying("wait") || Target6.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 7:
						if(script7.PlayIndex == 0 || script7.PlayIndex == 1){
							if(Target7.transform.animation.IsPlaying("wait") || Target7.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 8:
						if(script8.PlayIndex == 0 || script8.PlayIndex == 1){
							if(Target8.transform.animation.IsPlaying("wait") || Target8.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 9:
						if(script9.PlayIndex == 0 || script9.PlayIndex == 1){
							if(Target9.transform.animation.IsPlaying("wait") || Target9.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 10:
						if(script10.PlayIndex == 0 || script10.PlayIndex == 1){
							if(Target10.transform.animation.IsPlaying("wait") || Target10.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 11:
						if(script11.PlayIndex == 0 || script11.PlayIndex == 1){
							if(Target11.transform.animation.IsPlaying("wait") || Target11.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 12:
						if(script12.PlayIndex == 0 || script12.PlayIndex == 1){
							if(Target12.transform.animation.IsPlaying("wait") || Target12.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 13:
						if(script13.PlayIndex == 0 || script13.PlayIndex == 1){
							if(Target13.transform.animation.IsPlaying("wait") || Target13.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 14:
						if(script14.PlayIndex == 0 || script14.PlayIndex == 1){
							if(Target14.transform.animation.IsPlaying("wait") || Target14.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
						case 15:
						if(script15.PlayIndex == 0 || script15.PlayIndex == 1){
							if(Target15.transform.animation.IsPlaying("wait") || Target15.transform.animation.IsPlaying("walk")){
								return true;
							}
						}
						break;
					}
					// The stick is blocked while any of the fifteen targets, not only the found
					// one, plays enter, eat, or size (targets 1 to 10) or roar (targets 11 to 15).
					if(Target1.transform.animation.IsPlaying("enter") || Target1.transform.animation.IsPlaying("size") || Target1.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target2.transform.animation.IsPlaying("enter") || Target2.transform.animation.IsPlaying("size") || Target2.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target3.transform.animation.IsPlaying("enter") || Target3.transform.animation.IsPlaying("size") || Target3.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target4.transform.animation.IsPlaying("enter") || Target4.transform.animation.IsPlaying("size") || Target4.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target5.transform.animation.IsPlaying("enter") || Target5.transform.animation.IsPlaying("size") || Target5.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target6.transform.animation.IsPlaying("enter") || Target6.transform.animation.IsPlaying("size") || Target6.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target7.transform.animation.IsPlaying("enter") || Target7.transform.animation.IsPlaying("size") || Target7.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target8.transform.animation.IsPlaying("enter") || Target8.transform.animation.IsPlaying("size") || Target8.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target9.transform.animation.IsPlaying("enter") || Target9.transform.animation.IsPlaying("size") || Target9.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target10.transform.animation.IsPlaying("enter") || Target10.transform.animation.IsPlaying("size") || Target10.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target11.transform.animation.IsPlaying("enter") || Target11.transform.animation.IsPlaying("roar") || Target11.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target12.transform.animation.IsPlaying("enter") || Target12.transform.animation.IsPlaying("roar") || Target12.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target13.transform.animation.IsPlaying("enter") || Target13.transform.animation.IsPlaying("roar") || Target13.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target14.transform.animation.IsPlaying("enter") || Target14.transform.animation.IsPlaying("roar") || Target14.transform.animation.IsPlaying("eat")){
						return false;
					}if(Target15.transform.animation.IsPlaying("enter") || Target15.transform.animation.IsPlaying("roar") || Target15.transform.animation.IsPlaying("eat")){
						return false;
					}
					// A found marker with no blocking clip on any target allows the stick.
					return true;
				}
				else{
					Istracking = false;
				}
			}				
		return false;
	}
}
