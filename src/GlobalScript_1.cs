/*
 * Plays one marker-tracked model's animation and sound each frame, driven by flags on tagged
 * tracker and GUI components. Start sets the wrap modes and loads the clips. Update runs the enter
 * sequence once per content. While the tracker reports this content found, CheckMenuState turns
 * button flags into PlayIndex before a switch runs the wait or eat state. PlayIndex and PlayStart
 * are the shared state, and PlayStart false means the current state's setup has yet to run; when
 * the content is not found, animation and audio stop.
 */
using UnityEngine;

public class GlobalScript_1 : MonoBehaviour
{
		private CheckMarkerScript checkMarkerScript;
		public int PlayIndex;
		/// <summary>
		/// False means the current state's one-time setup still has to run; CheckMenuState clears
		/// it whenever a click changes PlayIndex.
		/// </summary>
		public bool PlayStart;
		private GameObject JoyObj;
		private JoyStickScript JoyScript;
		private bool bShowContent;
		/// <summary>
		/// Filled by Resources.LoadAll; Update reads entries 0, 1 and 3, each cast to AudioClip, so
		/// the folder must yield at least four assets.
		/// </summary>
		private Object[] audioClips;
		/// <summary>
		/// Used as ContentID - 1 into the tracker's bStart array, so it is 1-based: ContentID 1
		/// reads bStart[0].
		/// </summary>
		public int ContentID;
		public string audio_path;
		
		private AnimationState state;
		
		/// <summary>
		/// Set once the pose has been reset for the current detection; cleared when the content is
		/// lost.
		/// </summary>
		private bool bFoundMarker;
		/// <summary>
		/// Set once the parent's music has been started for the current detection; cleared when the
		/// content is lost.
		/// </summary>
		private bool sound_onClick;
		
		public bool initFlag = true;
		
		private readonly string ANI_ENTER = "enter";
		private readonly string ANI_WAIT = "wait";
		private readonly string ANI_WALK = "walk";
		private readonly string ANI_EAT_MEAT = "eat";
		
		void Start ()
		{
				ValueInit ();		
		}
		
		/// <summary>
		/// Needs an object tagged JoyStick; without one JoyObj is null and GetComponent throws.
		/// </summary>
		void ValueInit ()
		{
				JoyObj = GameObject.FindGameObjectWithTag ("JoyStick");
				JoyScript = JoyObj.GetComponent<JoyStickScript> ();		
	
				PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
				PlayStart = false;
	
				SetAnimationPlayMode ();
				
				GetAudioClips ();
				
				state = animation [ANI_WAIT];

		}
	
		/// <summary>
		/// Enter and eat play once so the wait clip queued after them can start; wait and walk
		/// loop. Each named clip must exist on the Animation component.
		/// </summary>
		void SetAnimationPlayMode ()
		{
				transform.animation [ANI_ENTER].wrapMode = WrapMode.Once;
				transform.animation [ANI_WAIT].wrapMode = WrapMode.Loop;
				transform.animation [ANI_WALK].wrapMode = WrapMode.Loop;
				transform.animation [ANI_EAT_MEAT].wrapMode = WrapMode.Once;
		
				transform.animation.Stop ();
		}
		
		void GetAudioClips ()
		{
				audioClips = new Object[5];
				audioClips = Resources.LoadAll (audio_path);
		
				transform.audio.Stop ();
		}
		
		void Update ()
		{
				// Both components are looked up by tag every frame, so the tagged objects must
				// exist whenever this runs.
				GameObject baseGUI = GameObject.FindGameObjectWithTag ("GUI_base");
				BasebuttonScript baseButtonScript = (BasebuttonScript)baseGUI.GetComponent <BasebuttonScript> ();
				
				CheckMarkerScript checkMarker = (CheckMarkerScript)GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript> ();
				// Marking bStart makes this first-detection enter run once while that entry stays
				// true; setting walk lets the next click pick a state in CheckMenuState.
				if (checkMarker.markerfindFlag == true && !checkMarker.bStart [ContentID - 1]) {
						baseButtonScript.walk = true;
						StartEnterAni ();
						
						checkMarker.bStart [ContentID - 1] = true;
				}		
		
				if (checkMarker.GetFoundContentID (ContentID)) {
						// The parent's music starts once per detection, guarded by sound_onClick.
						// While OceanMap or profile is set, it is started again only if it has
						// stopped.
						if (!sound_onClick || ((baseButtonScript.OceanMap || baseButtonScript.profile) && !transform.parent.audio.isPlaying)) {
								transform.parent.audio.loop = true;
								transform.parent.audio.Play ();
								sound_onClick = true;
						}
			
						// The pose is reset only when this content differs from the last one
						// recorded in preScriptNum: with ContentID 3 and preScriptNum 3 the model
						// keeps its pose.
						if (!bFoundMarker && checkMarker.preScriptNum != ContentID) {
								transform.localEulerAngles = new Vector3 (0, 0, 0);
								transform.localPosition = new Vector3 (0, 0, 0);
				
								bFoundMarker = true;
				
								checkMarker.preScriptNum = ContentID;
						}
			
						// Runs before the switch so a click this frame changes PlayIndex and
						// clears PlayStart before the state acts.
						CheckMenuState ();
			
						switch (PlayIndex) {
						case (int)PlayIndexPart.PLAY_INDEX_WAIT:
				
								if (!PlayStart) {
										PlayStart = true;
										
										initFlag = false;
										state = animation [ANI_WAIT];
					
										transform.audio.loop = false;
										transform.audio.clip = (AudioClip)audioClips [0];
										transform.audio.Play ();
					
					
										// Enter plays now with clip 0, and wait is queued to
										// crossfade over one second after enter completes.
										transform.animation.Play (ANI_ENTER);
										transform.animation.CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers);			//wait
					
								}	
									
					
								//#************************** 엔터 사운드가 끝나면server_moving +에코사운드 반복 재생 ********************
								if (!transform.audio.isPlaying && transform.animation.IsPlaying (ANI_WAIT)) {
										// Reached once the one-shot sound has ended while wait
										// plays; clip 1 loops, so isPlaying stays true and later
										// frames skip this branch.
										transform.audio.loop = true;
										transform.audio.clip = (AudioClip)audioClips [1];
										transform.audio.Play ();
								}	
			
								break;
			
						case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT:
			
								// Clip 3 is the eat sound; once it ends the state returns to wait
								// with PlayStart still true, so the wait case skips its enter
								// setup and, after this one-shot clip 1 ends, starts clip 1
								// looping.
								if (PlayStart && !transform.audio.isPlaying) {	//#eat이 끝났다면
					
										transform.audio.Stop ();
					
										PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
										state = animation [ANI_WAIT];
					
										transform.audio.loop = false;
										transform.audio.clip = (AudioClip)audioClips [(int)1];
										transform.audio.Play ();
					
								} else {
				
										if (!PlayStart) {
												// On the first frame after a click into eat,
												// CheckMenuState has stopped the audio, so once eat
												// is playing the check below starts clip 3 in the
												// same frame.
												animation.CrossFade (ANI_EAT_MEAT, 1.0f);
												// Wait follows once eat completes, started with
												// PlayMode.StopAll.
												animation.CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers, PlayMode.StopAll);
												PlayStart = true;
										}
					
										if (!transform.audio.isPlaying && transform.animation.IsPlaying (ANI_EAT_MEAT)) {
												//#*******************************  서버3:had eaten something(eating sound)  ***********************
												transform.audio.loop = false;
												transform.audio.clip = (AudioClip)audioClips [(int)3];			//#서버3
												transform.audio.Play ();
										}
					
										// Clearing eat_1 once the eat animation has ended keeps
										// the next click from choosing eat again.
										if (PlayStart && !transform.animation.IsPlaying (ANI_EAT_MEAT)) {
												baseButtonScript.eat_1 = false;
										}
					
								}
			
								break;
						}
			
				} else {
						// PlayStart is left as it is, so on the next detection the wait case runs
						// its setup only if PlayStart was false.
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
						bFoundMarker = false;
			
						transform.animation.Stop ();
						transform.audio.Stop ();
						transform.parent.audio.Stop ();
			
						sound_onClick = false;
				}
		}

		/// <summary>
		/// Consumes one click per call: with walk set, eat_1 wins over roar, and neither gives
		/// walk; if walk is false PlayIndex stays. A replay request is handled only on frames with
		/// no click, restarting enter and resetting the button flags.
		/// </summary>
		void CheckMenuState ()
		{
				GameObject baseGUI = GameObject.FindGameObjectWithTag ("GUI_base");
				BasebuttonScript baseButtonScript = (BasebuttonScript)baseGUI.GetComponent<BasebuttonScript> ();
		
				GameObject event_gui = GameObject.FindGameObjectWithTag ("GUI_event");
				Help_ExitScript event_script = (Help_ExitScript)event_gui.GetComponent<Help_ExitScript> ();
		
				int tempIndex = PlayIndex;
		
				if (baseButtonScript.onclick) {
						//check walk
						if (baseButtonScript.walk) {
								//check eat
								if (baseButtonScript.eat_1) {
										PlayIndex = (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT;
								}  
								//check roar
								else if (baseButtonScript.roar) {
										PlayIndex = (int)PlayIndexPart.PLAY_INDEX_ROAR;
								} else {
										PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WALK;
								}
						}
			
						// Only a real change clears PlayStart and stops the sound, so clicking the
						// same state again does not restart it.
						if (tempIndex != PlayIndex) {
								PlayStart = false;
								transform.audio.Stop ();
						}
			
						baseButtonScript.onclick = false;
				} else if (event_script.replay_onclick) {
			
			
						transform.audio.Stop ();
						transform.animation.Stop ();
			
						transform.localEulerAngles = new Vector3 (0, 0, 0);
						transform.localPosition = new Vector3 (0, 0, 0);
		
						transform.animation.Play (ANI_ENTER);	//enter
			
						transform.audio.loop = false;
						transform.audio.clip = (AudioClip)audioClips [0];
						transform.audio.Play ();
			
						// Queued with the default fade and queue mode, so wait begins after enter.
						transform.animation.CrossFadeQueued (ANI_WAIT);		//wait
			
						PlayIndex = (int)PlayIndexPart.PLAY_INDEX_WAIT;
			
						baseButtonScript.onclick = false;
						baseButtonScript.walk = true;
						baseButtonScript.roar = false;
						baseButtonScript.eat_1 = false;
			
						baseButtonScript.walk_onClick = false;
			
						event_script.replay_onclick = false;
			
						JoyScript.defaultAngle = true;
				}
		}
		
		void StartEnterAni ()
		{
				transform.audio.loop = false;
				transform.audio.clip = (AudioClip)audioClips [0];
				transform.audio.Play ();
			
			
				transform.animation.Play (ANI_ENTER);
				animation.CrossFadeQueued (ANI_WAIT, 1.0f, QueueMode.CompleteOthers);			//wait
			
		}
			
		/// <summary>
		/// Values 0 to 3 in declared order are stored as ints in PlayIndex, so reordering changes
		/// what a stored value means: EAT_MEAT is 3.
		/// </summary>
		private enum PlayIndexPart
		{
				PLAY_INDEX_WAIT,
				PLAY_INDEX_WALK,
				PLAY_INDEX_ROAR,
				PLAY_INDEX_EAT_MEAT,
		}
}
