/*
 * Drives one model's animation and sound for one ContentID from flags read each frame on objects
 * tagged TrackerCheck, GUI_base and GUI_event. Start configures wrap modes and loads clips. While
 * the content is found, Update starts the parent's looping sound, resets the pose on a new
 * sighting, lets CheckMenuState turn a click or replay into PlayIndex, then runs wait or eat,
 * resuming wait when no animation is playing. Losing the content stops playback and resets the
 * index.
 */
using UnityEngine;

public class GlobalScript_14 : MonoBehaviour 
{	
	CheckMarkerScript checkMarkerScript;
	
	enum PlayIndexPart{  // Animation Sequence
		PLAY_INDEX_WAIT=0, // 대기
		PLAY_INDEX_WALK, // 걷기
		PLAY_INDEX_ROAR,  // 울부짖기
		PLAY_INDEX_EAT_MEAT   // 고기 먹기
	};
	/// <summary>
	/// Uses PlayIndexPart values; 1 and 2 fall to the default branch and play nothing new.
	/// </summary>
	public int PlayIndex; // Play Animation Index
	/// <summary>
	/// CheckMenuState clears it whenever PlayIndex changes, forcing a fresh start of that sequence.
	/// </summary>
	public bool PlayStart; // Play Start

	GameObject JoyObj;
	JoyStickScript JoyScript;
	
	bool bShowContent;
	
	Object[] audioClips;
	
	public int ContentID;
	public string audio_path;
	AnimationState state;

	readonly string ANI_ENTER = "enter";
	readonly string ANI_WAIT = "wait";
	readonly string ANI_WALK =  "walk";
	readonly string ANI_EAT_MEAT = "eat";
	
	/* flag */
	public bool initFlag=true;
	bool bFoundMarker;
	/// <summary>
	/// Cleared on loss so the parent's loop plays again at the next sighting.
	/// </summary>
	bool sound_onClick=false;
	
	// Use this for initialization
	void Start () 
	{
		ValueInit();
	}
	
	void ValueInit()
	{
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>();
		
		PlayIndex = 0;
		PlayStart = false;
		
		SetAnimationPlayMode();
		GetAudioClips();
		
		//play ani
		state = animation[ANI_WAIT];
		
		
	}

	void SetAnimationPlayMode()
	{
		// Once-only enter and eat let queued wait follow; Stop leaves the model idle until found.
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
		transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		transform.animation.Stop();
	}
	
	void GetAudioClips()
	{
		audioClips = new Object[5];
		// Becomes LoadAll's result; clips 0, 1 and 3 are read, so at least four must load.
		audioClips = Resources.LoadAll(audio_path);
		transform.audio.Stop();
	}	
	
	// Update is called once per frame
	void Update () 
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebutton = obj.GetComponent<BasebuttonScript>();

		CheckMarkerScript checkmarker = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		// ContentID counts from 1: ContentID 4 uses bStart[3]. Setting walk enables click
		// handling.
		if(checkmarker.markerfindFlag==true 	&& 	checkmarker.bStart[ContentID-1]==false)
		{
			basebutton.walk = true;
			StartEnterAni();
			checkmarker.bStart[ContentID-1]=true;
		}
		if( checkmarker.GetFoundContentID(ContentID) == true)
		{
			// Restarts the parent's loop if it has stopped while OceanMap or profile is set.
			if(sound_onClick ==false	||	((basebutton.OceanMap==true	||	basebutton.profile==true) && transform.parent.audio.isPlaying==false)){
				transform.parent.audio.loop = true;
				transform.parent.audio.Play();
				sound_onClick =true;
			}
			// One pose reset per sighting, skipped if this ContentID was the last recorded.
			if(bFoundMarker==false && checkmarker.preScriptNum != ContentID)
			{
				transform.localEulerAngles = new Vector3(0, 0, 0);	
				transform.localPosition = new Vector3(0, 0, 0);
			
				bFoundMarker = true;
				checkmarker.preScriptNum = ContentID;
			}
			// Before the switch, so a click this frame already selects the sequence.
			CheckMenuState();

			switch (PlayIndex)
			{
			case 0:  // wait
				if (PlayStart == false){
					PlayStart = true;
					initFlag = false;
					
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
				// Also covers a resumed wait, restoring the looped idle sound.
				if( transform.audio.isPlaying==false	&&	transform.animation.IsPlaying(ANI_WAIT)==true)
				{
					transform.audio.loop = true;
					transform.audio.clip = (AudioClip)audioClips[1];
					transform.audio.Play();
				}
				break;
			
			case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:  // play eat the meat animation
				// Reached after the eat sound ends; PlayStart stays true, so no entrance replays.
				if (PlayStart && !transform.audio.isPlaying)
				{//재생이 끝남.
					transform.audio.Stop();	
					PlayIndex = 0;
					state = animation[ANI_WAIT];						
					transform.audio.loop = false;
					transform.audio.clip = (AudioClip)audioClips[1];
					transform.audio.Play();
				}
				else
				{//고기먹기 시작.
					if ( !PlayStart ){
						// add animation clips
						animation.CrossFade(ANI_EAT_MEAT, 1.0f);
						animation.CrossFadeQueued(ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
						PlayStart = true;
					}			
					// The end of clip 3 is what returns control to index 0.
					if( transform.audio.isPlaying==false	&&	transform.animation.IsPlaying(ANI_EAT_MEAT)==true)
					{
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips[3];
						transform.audio.Play();
					}	
					// Clears eat once its clip stops, so later clicks select roar or walk.
					if(PlayStart && !transform.animation.IsPlaying(ANI_EAT_MEAT))
					{
						basebutton.eat_1 = false;
					}
				}
				break;	
			default:
				break;
			}
		
		}
		else
		{
			PlayIndex = 0;
			bFoundMarker = false;
			transform.animation.Stop();
			transform.audio.Stop();
			transform.parent.audio.Stop();
			sound_onClick = false;
		}

	}

	
	void CheckMenuState()
	{
		GameObject obj = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript basebutton = obj.GetComponent<BasebuttonScript>();
		GameObject obj1 = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript help_ExitScript = obj1.GetComponent<Help_ExitScript>();
		
		
		int temp = PlayIndex;
		
		if( basebutton.onclick) //click
		{
			// Only acts while walk is set; eat_1 beats roar, roar beats walk.
			if(basebutton.walk)
			{
				if(basebutton.eat_1)	PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
				else if(basebutton.roar)	PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
				else	PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
			}
			
			if(temp != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop();
			}
			
			basebutton.onclick = false;
		}
		
		else if( help_ExitScript.replay_onclick == true)
		{
			// Handled only without a click; replays the entrance and resets menu flags to
			// walk-only.
			transform.audio.Stop();
			transform.animation.Stop();
			
			transform.localEulerAngles = new Vector3(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);
	
			transform.animation.Play(ANI_ENTER);
			transform.audio.loop = false;
			transform.audio.clip = (AudioClip)audioClips[0];
			transform.audio.Play();
			transform.animation.CrossFadeQueued(ANI_WAIT);

			// PlayStart is kept; if true, case 0 won't replay the entrance.
			PlayIndex = 0;
			basebutton.onclick = false;
			

			basebutton.walk = true;
			basebutton.roar = false;
			basebutton.eat_1 = false;
			basebutton.walk_onClick = false;
				
			help_ExitScript.replay_onclick = false;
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
