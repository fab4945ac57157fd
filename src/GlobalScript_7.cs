/*
 * Drives one marker-tracked character's animation and voice clips each frame from shared GUI and
 * tracker flags. Update finds the button state and the marker checker by tag, and plays the
 * entrance once per ContentID. While the checker reports this ContentID as found, Update starts
 * the parent's looping background audio, resets the pose on a fresh find, and lets CheckMenuState
 * turn clicks into PlayIndex. It then runs a small state machine over wait and eat. When the
 * content is not found, all playback stops. PlayIndex and PlayStart together are the state:
 * CheckMenuState clears PlayStart whenever PlayIndex changes, so the next branch restarts its
 * sequence.
 */
using UnityEngine;

public class GlobalScript_7 : MonoBehaviour
{
	

	/// <summary>
	/// State values for PlayIndex; Update's switch acts on WAIT and EAT_MEAT, and any other value
	/// reaches the default branch, which does nothing.
	/// </summary>
	enum PlayIndexPart
	{
		PLAY_INDEX_WAIT = 0,
		PLAY_INDEX_WALK,
		PLAY_INDEX_ROAR,
		PLAY_INDEX_EAT_MEAT,
	};
	
	CheckMarkerScript checkMarkerScript;
	
	/// <summary>
	/// Current state as a PlayIndexPart value cast to int; set to 0 when the content is lost or
	/// replay is pressed.
	/// </summary>
	public int PlayIndex;
	/// <summary>
	/// False means the current state's sequence has not started yet; each switch branch starts its
	/// animations once and then sets it true.
	/// </summary>
	public bool PlayStart;
	/// <summary>
	/// Starts true and is cleared the first time the wait branch starts its sequence.
	/// </summary>
	public bool initFlag = true;
			
	GameObject JoyObj = null;
	JoyStickScript JoyScript = null;
	
	bool bShowContent;

	/// <summary>
	/// Replaced by Resources.LoadAll(audio_path); indices 0, 1 and 3 are read with an AudioClip
	/// cast, so the folder needs at least four assets, and a non-clip asset there gives a null
	/// clip.
	/// </summary>
	Object[] audioClips;

	/// <summary>
	/// Used as a 1-based index: Update reads checkMarkerScript.bStart[ContentID - 1], so ContentID
	/// 3 uses bStart[2].
	/// </summary>
	public int ContentID;

	public string audio_path;
	
	/// <summary>
	/// These state names are indexed on the Animation component in SetAnimationPlayMode, so each
	/// must exist there.
	/// </summary>
	readonly string ANI_ENTER = "enter";
	readonly string ANI_WAIT = "wait";
	readonly string ANI_WALK = "walk";
    readonly string ANI_EAT_MEAT = "eat";
	
	AnimationState state;

	/// <summary>
	/// True once the pose has been reset for the current sighting; cleared when the content is
	/// lost.
	/// </summary>
	bool bFoundMarker = false;

	/// <summary>
	/// True once the parent's background audio has been started for the current sighting; cleared
	/// when the content is lost.
	/// </summary>
	bool sound_onClick = false;
	// Use this for initialization
	void Start ()
	{
		ValueInit ();
	}
	
	void ValueInit()
	{		
		// Requires an object tagged JoyStick that carries a JoyStickScript; the replay branch of
		// CheckMenuState writes to it.
		JoyObj = GameObject.FindGameObjectWithTag("JoyStick");
		JoyScript = JoyObj.GetComponent<JoyStickScript>() as JoyStickScript;
		
		PlayIndex = 0;
		PlayStart = false;
		SetAnimationPlayMode ();
		GetAudioClips ();
		state = animation[ANI_WAIT];
	}
	
	void SetAnimationPlayMode()
	{
		// Enter and eat run once and stop, which lets the queued crossfades to wait
		// (QueueMode.CompleteOthers) begin; wait and walk loop until replaced.
		transform.animation[ANI_ENTER].wrapMode = WrapMode.Once;
		transform.animation[ANI_WAIT].wrapMode = WrapMode.Loop;
		transform.animation[ANI_WALK].wrapMode = WrapMode.Loop;
        transform.animation[ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		transform.animation.Stop ();

	}
	
	void GetAudioClips()
	{
		audioClips = new Object[5];
		audioClips = Resources.LoadAll(audio_path);
		// The voice source stays silent until Update picks a clip.
		transform.audio.Stop ();

	}
	// Update is called once per frame
	void Update () 
	{

		// Both lookups are repeated every frame; CheckMenuState repeats them again, so the tagged
		// objects must exist whenever this runs.
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript GUI_baseScript = GUI_base.GetComponent("BasebuttonScript") as BasebuttonScript;

		CheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent("CheckMarkerScript") as CheckMarkerScript;



		// bStart is shared on the marker checker per content, so the entrance plays only the first
		// time any marker is seen for this ContentID; setting the entry to true blocks later
		// repeats.
		if ( (checkMarkerScript.markerfindFlag == true) && (checkMarkerScript.bStart [ContentID - 1] == false) )
		{
			GUI_baseScript.walk = true;
			StartEnterAni();
			checkMarkerScript.bStart[ContentID-1] = true;
		}

		if (checkMarkerScript.GetFoundContentID (ContentID))
		    {        
						// While a map or profile panel is chosen, Play is called on the parent
						// audio again only if it has stopped.
						if((sound_onClick == false) || ((GUI_baseScript.OceanMap == true || GUI_baseScript.profile == true) && transform.parent.audio.isPlaying == false))
						{
							transform.parent.audio.loop=true;
                      		transform.parent.audio.Play();
							sound_onClick = true;
						}

			         	// preScriptNum holds the last content whose pose was reset, so finding the
			         	// same content again keeps its transform, while coming from another
			         	// content resets it to the origin.
			         	if((bFoundMarker == false) && (checkMarkerScript.preScriptNum != ContentID))
						{
							transform.localEulerAngles = new Vector3(0,0,0);
							transform.localPosition = new Vector3 (0,0,0);
							bFoundMarker = true;
							checkMarkerScript.preScriptNum = ContentID;
						}

						// Runs before the switch so that a click changes PlayIndex and clears
						// PlayStart in the same frame the new branch first runs.
						CheckMenuState();
				
						switch(PlayIndex)
						{
								case((int)PlayIndexPart.PLAY_INDEX_WAIT):
										// First frame in wait: the enter clip plays with voice
										// clip 0, and wait is queued to follow once enter
										// finishes.
										if(PlayStart == false)
										{
											PlayStart = true;
											initFlag = false;
											state = animation[ANI_WAIT];
											transform.audio.loop=false;
											transform.audio.clip = audioClips[0] as AudioClip;
											transform.audio.Play(); 
											transform.animation.Play(ANI_ENTER);
											transform.animation.CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers);
										}
										else if(transform.animation.isPlaying == false)
										{
											// Seen again after it was lost: wait resumes, without the entrance.
											transform.animation.Play(ANI_WAIT);
										}
										
											// After the entrance voice ends and wait is running,
											// clip 1 loops; the isPlaying check keeps it from
											// restarting every frame.
											if(transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_WAIT) == true)
											{
												transform.audio.loop=true;
												transform.audio.clip = audioClips[1] as AudioClip;
												transform.audio.Play();	
											}
										break;
									
								case ((int)PlayIndexPart.PLAY_INDEX_EAT_MEAT):
									{	
										// PlayStart true with silent audio means the eat voice has
										// ended, so the state returns to wait and clip 1 plays
										// once; PlayStart stays true, so the wait branch does not
										// replay the entrance.
										if((PlayStart == true) && (transform.audio.isPlaying == false))
										{
											transform.audio.Stop();
											PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
											state = animation[ANI_WAIT];
											transform.audio.loop=false;
											transform.audio.clip = audioClips[1] as AudioClip;
											transform.audio.Play(); 

										}
										else
										{
											if(PlayStart == false)
											{
											// Crossfades into eat over one second and queues wait
											// behind it, so the body returns to idle by itself.
											animation.CrossFade(ANI_EAT_MEAT,1.0f);
											animation.CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
											PlayStart = true;
											}
											// Voice clip 3 starts while eat is running and nothing
											// is sounding; CheckMenuState stopped the audio when
											// eat was chosen, so this fires on the first frame.
											if((transform.audio.isPlaying == false) && (transform.animation.IsPlaying(ANI_EAT_MEAT) == true))
											{
												
												transform.audio.loop=false;
												transform.audio.clip = audioClips[3] as AudioClip;
												transform.audio.Play();	
												
											}
											// Once eat has finished, eat_1 is cleared, so a later
											// click selects roar or walk unless eat_1 is set
											// again.
											if((PlayStart == true) && (transform.animation.IsPlaying(ANI_EAT_MEAT) == false))
											{
												GUI_baseScript.eat_1 = false;
											}

										}
									
									} 
									break;
								default:
									break;
						}
			 }
			 
			 else
			 {

				// PlayStart is not cleared here; if it was true, the wait branch only resumes the
				// wait loop on the next sighting instead of replaying the entrance.
				PlayIndex = 0;
				bFoundMarker = false;

				transform.animation.Stop (); 
				transform.audio.Stop();
				transform.parent.audio.Stop();
				sound_onClick = false;
			 }
	}


	
	/// <summary>
	/// Turns GUI flags into PlayIndex. A click with walk set picks eat before roar before walk, and
	/// a click without walk leaves PlayIndex as it was. The click flag is consumed either way.
	/// Replay is only checked when no click is pending.
	/// </summary>
	void CheckMenuState()
	{
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript GUI_baseScript = GUI_base.GetComponent("BasebuttonScript") as BasebuttonScript;

		GameObject GUI_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript help_ExitScript = GUI_event.GetComponent("Help_ExitScript") as Help_ExitScript;
		
		int PrePlayIndex = PlayIndex;
		
		if(GUI_baseScript.onclick == true)
		{

			if(GUI_baseScript.walk == true)
			{
				if(GUI_baseScript.eat_1 == true)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
					
				}
				else if(GUI_baseScript.roar == true)
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
					
				}
				else
				{
					PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
				}
			}
			

			// A changed state clears PlayStart and silences the voice so Update restarts the new
			// branch; choosing the same state again keeps the running sequence.
			if(PrePlayIndex != PlayIndex)
			{
				PlayStart = false;
				transform.audio.Stop ();
			
			}
			GUI_baseScript.onclick = false;
		}
		else if(help_ExitScript.replay_onclick == true)
		{
				// Replay stops everything, returns to the origin pose, replays the entrance with
				// clip 0, and resets the GUI action flags to walk only.
				transform.audio.Stop(); 
				transform.animation.Stop (); 
			
				transform.localEulerAngles = new Vector3(0,0,0);
			    transform.localPosition = new Vector3 (0,0,0);	

				transform.animation.Play(ANI_ENTER);
				transform.audio.loop=false;
				transform.audio.clip = audioClips[0] as AudioClip;
				transform.audio.Play(); 

				transform.animation.CrossFadeQueued(ANI_WAIT);
				PlayIndex = 0;
				GUI_baseScript.onclick = false;
				GUI_baseScript.walk = true;
				GUI_baseScript.roar = false;
				GUI_baseScript.eat_1 = false;
				GUI_baseScript.walk_onClick = false;
				help_ExitScript.replay_onclick = false;

				// Sets the joystick's defaultAngle flag as part of the replay reset.
				JoyScript.defaultAngle = true;

		}
		
			
	}
	/// <summary>
	/// The same enter-then-wait sequence and clip 0 as the wait branch; called from Update on the
	/// first sighting of this ContentID.
	/// </summary>
	void StartEnterAni()
	{
		transform.audio.loop=false;
		transform.audio.clip = audioClips[0] as AudioClip;
		transform.audio.Play(); 
		transform.animation.Play(ANI_ENTER);
		animation.CrossFadeQueued(ANI_WAIT,1.0f,QueueMode.CompleteOthers);
	}
	
}
