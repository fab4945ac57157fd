/*
 * Plays one marker-tracked model's animations and sounds. Each Update reads the tracker and GUI
 * scripts by tag and plays an entrance the first time any marker is seen. While this ContentID is
 * found, CheckMenuState turns button presses into PlayIndex, and the switch then plays that state.
 * PlayIndex and PlayStart are shared: a changed index clears PlayStart, and a false PlayStart
 * tells the switch to begin the state's animation and sound. Losing the marker stops everything
 * and sends PlayIndex back to wait.
 */
using UnityEngine;

public class GlobalScript_6 : MonoBehaviour {
	
	private CheckMarkerScript checkMarkerScript;
	
	public int PlayIndex;
	public bool PlayStart;
	private GameObject JoyObj;
	private JoyStickScript JoyScript;
	private bool	bShowContent;
	private Object[] audioClips;
	//ver1.1
	public int       ContentID;
	
	/// <summary>
	/// Resources folder loaded by GetAudioClips. The code reads entries 0 (entrance), 1 (wait) and
	/// 3 (eat), so it must yield at least four clips.
	/// </summary>
	public string audio_path;
	
	private AnimationState state;
	/// <summary>
	/// Set when a detection's pose reset is done. It is cleared when the marker is lost, so the
	/// next detection may reset again.
	/// </summary>
	private bool bFoundMarker;
	private bool sound_onClick;
	
	public bool initFlag = true;
	//ver1.1
	
	private readonly string ANI_ENTER		= "enter";
	private readonly string ANI_WAIT		= "wait";
	private readonly string ANI_WALK		= "walk";
	private readonly string ANI_EAT_MEAT		= "eat";
	
	/// <summary>
	/// Values kept in PlayIndex. Only WAIT and EAT_MEAT have a case in Update; WALK and ROAR reach
	/// default, which plays nothing.
	/// </summary>
	private enum PlayIndexPart : int
	{
		PLAY_INDEX_WAIT = 0, PLAY_INDEX_WALK, PLAY_INDEX_ROAR, PLAY_INDEX_EAT_MEAT
	};
	
	// use this for initialization
	void Start () 
	{
		ValueInit();
		
	}
	
	/// <summary>
	/// JoyObj is null without an object tagged JoyStick, and GetComponent then throws. Index 0 with
	/// PlayStart false makes the first found frame run the entrance.
	/// </summary>
	void ValueInit()
	{
		JoyObj 				= GameObject.FindGameObjectWithTag("JoyStick"); 
		JoyScript 			= JoyObj.GetComponent<JoyStickScript>();
		PlayIndex 			= 0;
		PlayStart 			= false;
		
		SetAnimationPlayMode();
		GetAudioClips();
		
		state = animation[ANI_WAIT];
	}
	
	/// <summary>
	/// Enter and eat play once, so they end and the queued wait can take over; wait and walk loop.
	/// Stop keeps any clip from autoplaying before detection.
	/// </summary>
	void SetAnimationPlayMode()
	{
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.animation[ANI_WAIT].wrapMode =  WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		
		transform.animation.Stop();
	}
	
	void GetAudioClips()
	{
		audioClips = new Object[5];
		//ver1.1
		audioClips = Resources.LoadAll(audio_path);
		//ver1.1
		
		transform.audio.Stop();
	}
	
	// Update is called once per frame
	void Update () 
	{
		GameObject GUI_base_root 	= GameObject.FindGameObjectWithTag("GUI_base");//ver1.1
		BasebuttonScript GUI_base	= GUI_base_root.GetComponent<BasebuttonScript>();
		
		CheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		// bStart is indexed from zero, so ContentID 6 uses bStart[5] and ContentID must be at
		// least 1. Setting the flag stops later frames from replaying the entrance.
		if(checkMarkerScript.markerfindFlag && !checkMarkerScript.bStart[ContentID-1]) {
			GUI_base.walk = true;
			StartEnterAni();
			checkMarkerScript.bStart[ContentID-1] = true;
		}
		
		if(checkMarkerScript.GetFoundContentID(ContentID)) {//ver1.1
			// The parent's looping sound starts once per detection. While OceanMap or profile is
			// set, Play is called again only if it has stopped.
			if(!sound_onClick || ((GUI_base.OceanMap || GUI_base.profile) && !transform.parent.audio.isPlaying)) {
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick = true;
			}
			
			// Finding content 6, losing it and finding it again while preScriptNum is still 6
			// keeps the pose. A different content found last forces the reset.
			if(!bFoundMarker && checkMarkerScript.preScriptNum != ContentID) {
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				bFoundMarker = true;
				checkMarkerScript.preScriptNum = ContentID;
			}

			// Runs before the switch, so a press made this frame already picks the case below.
			CheckMenuState();
			
			switch(PlayIndex)
			{
				case (int)PlayIndexPart.PLAY_INDEX_WAIT:
					// The entrance sound (clip 0) and animation start together, and wait is queued
					// to begin once enter completes.
					if(!PlayStart) {
						PlayStart = true;
						//ver1.1
						initFlag = false; 
						//ver1.1
						
						state = animation[ANI_WAIT];
				
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[0];
				        transform.audio.Play();
						transform.animation.Play(ANI_ENTER);
						transform.animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
					}
					else if(transform.animation.isPlaying == false)
					{
						// Seen again after it was lost: wait resumes, without the entrance.
						transform.animation.Play(ANI_WAIT);
					}
				
					if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_WAIT)) {
						transform.audio.loop = true;
						transform.audio.clip = (AudioClip)audioClips[1];
				        transform.audio.Play();	
					}
					break;
				
				case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
					// Eat is over once its sound ends: back to WAIT with clip 1 played once.
					// PlayStart stays true, so WAIT skips the entrance and later loops clip 1.
					if(PlayStart && !transform.audio.isPlaying) {
						transform.audio.Stop();
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
						//ver1.1
						state = animation[ANI_WAIT];
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[1];
						transform.audio.Play();
					} else{
						// First eat frame: CheckMenuState has just cleared PlayStart and stopped
						// the audio, so eat fades in with wait queued after it.
						if(!PlayStart) {
							animation.CrossFade(ANI_EAT_MEAT, 1.0f);
				        	animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
							PlayStart = true;
						}
						
						if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_EAT_MEAT)) {
							transform.audio.loop = false;
							transform.audio.clip = (AudioClip)audioClips[3];
							transform.audio.Play();	
						}
						
						// Clearing eat_1 lets the next press with walk set choose ROAR or WALK.
						if(PlayStart && !transform.animation.IsPlaying(ANI_EAT_MEAT)) {
							GUI_base.eat_1 = false;
						}
					}
					break;	
					
				default:
					break;
				
			}
		} else{
			// PlayStart is left as is. On re-detection the WAIT case restarts wait and its sound,
			// not the entrance.
			PlayIndex = 0;
			bFoundMarker = false;
			transform.animation.Stop();
			transform.audio.Stop();
			transform.parent.audio.Stop();
			sound_onClick = false;
		}
	}
	
	/// <summary>
	/// Handles at most one GUI event per frame, and a base press takes priority over replay. Both
	/// paths clear onclick, so each press acts once.
	/// </summary>
	void CheckMenuState()
	{
		GameObject GUI_base_root 				= GameObject.FindGameObjectWithTag("GUI_base");//ver1.*
		BasebuttonScript GUI_base				= GUI_base_root.GetComponent<BasebuttonScript>();
		GameObject GUI_event_root 				= GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript GUI_event				= GUI_event_root.GetComponent<Help_ExitScript>();
		
		int save_PlayIndex = PlayIndex;
		
		if(GUI_base.onclick)
		{
			if(GUI_base.walk)
			{
				if(GUI_base.eat_1) {
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				} else if(GUI_base.roar) {
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				} else {
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
				}
			}
			
			// A changed index clears PlayStart and stops the sound, so the new case starts from
			// its beginning. Example: in WAIT with eat_1 set, the index goes from 0 to 3 and
			// eating begins in the switch.
			if(save_PlayIndex != PlayIndex) {
				PlayStart = false;
				transform.audio.Stop();
			}
			GUI_base.onclick = false;
		} else if(GUI_event.replay_onclick) {
			transform.audio.Stop();
			transform.animation.Stop();
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			transform.animation.Play(ANI_ENTER);
			
			transform.audio.loop = false;
			transform.audio.clip = (AudioClip)audioClips[0];
		    transform.audio.Play();
			
			transform.animation.CrossFadeQueued(ANI_WAIT);
		
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			GUI_base.onclick = false;
			
			// Back to the starting choice: the next press with no other flag set selects WALK.
			GUI_base.walk = true;
			GUI_base.roar = false;
			GUI_base.eat_1 = false;
			GUI_base.walk_onClick = false;
			GUI_event.replay_onclick = false;
			JoyScript.defaultAngle = true;
		}
	}
	
	void StartEnterAni()
	{
		transform.audio.loop = false;
		transform.audio.clip = (AudioClip)audioClips[0];
    	transform.audio.Play();
		transform.animation.Play(ANI_ENTER);
		animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers);
	}
}
