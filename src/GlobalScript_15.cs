/*
 * Drives one marker-tracked model through entrance, idle and eat animations with matching voice
 * clips. Each frame it asks the tracker whether its ContentID is found; if so, it keeps the
 * parent's looping sound going and resets the pose for a newly chosen content. It then applies
 * menu input through CheckMenuState and runs the part selected by PlayIndex. Start must run first
 * so wrap modes and audioClips are ready. Flags are shared with the tracker (bStart, preScriptNum)
 * and the button script (onclick, walk, roar, eat_1). When the marker is lost, all sound and
 * animation stop and PlayIndex returns to wait.
 */
using UnityEngine;

public class GlobalScript_15 : MonoBehaviour
{

		private CheckMarkerScript 	checkMarkerScript;
	 
		public int 					PlayIndex 	;
		/// <summary>
		/// False means the current PlayIndex has not been started yet. CheckMenuState clears it
		/// when the index changes, and the switch sets it on the first frame it runs that index.
		/// </summary>
		public bool 				PlayStart 	;
	
		private GameObject	 		JoyObj;
		private JoyStickScript		JoyScript	;
	private bool					bShowContent;
		private Object[]    	 	audioClips;
		/// <summary>
		/// Counts from 1, because Update reads bStart at ContentID-1; 0 would index -1.
		/// </summary>
		public	int				 	ContentID	;
		/// <summary>
		/// The Resources folder loaded by GetAudioClips. It must yield at least four objects, and
		/// those at 0, 1 and 3 must be AudioClips for the casts.
		/// </summary>
		public	string 				audio_path	;
	
		private AnimationState		state;
		private bool                bFoundMarker;
		private bool				sound_onClick;
	
		private readonly string     ANI_ENTER               	= "enter";
		private readonly string     ANI_WAIT                	= "wait";
		private readonly string     ANI_WALK                	= "walk";
    	private readonly string     ANI_EAT_MEAT            	= "eat";
	
		private enum PlayIndexPart
		{
           		 PLAY_INDEX_WAIT   			= 0,
           		 PLAY_INDEX_WALK    		= 1,
           		 PLAY_INDEX_ROAR    		= 2,
				 PLAY_INDEX_EAT_MEAT		= 3
		}

	public   bool   initFlag   			= true;
	
		void Start()
		{
				ValueInit();
		}

		void ValueInit()
		{
				JoyObj				= GameObject.FindGameObjectWithTag("JoyStick");
				JoyScript           = JoyObj.GetComponent<JoyStickScript>();
		 
				 	
				PlayIndex           = 0  ;
				PlayStart   		= false;
				SetAnimationPlayMode();
				GetAudioClips();
				state = animation[ANI_WAIT];
				
		}
			
	
		void SetAnimationPlayMode()
        {
			transform.animation[ANI_ENTER].wrapMode			= WrapMode.Once;
			transform.animation[ANI_WAIT].wrapMode			= WrapMode.Loop;
		    transform.animation[ANI_WALK].wrapMode			= WrapMode.Loop;
			transform.animation[ANI_EAT_MEAT].wrapMode		= WrapMode.Once;

			transform.animation.Stop();

		}
		
		void GetAudioClips()
		{
				audioClips = new Object[5];
				audioClips = Resources.LoadAll(audio_path);
	
				
				transform.audio.Stop();
		}
	
		void Update()
		{
			
				GameObject       	 GUI_Base          		=  GameObject.FindGameObjectWithTag("GUI_base");	
				BasebuttonScript 	 basebuttonScript  	= GUI_Base.GetComponent<BasebuttonScript>();
	
				GameObject       	 TrackerChecker    		= GameObject.FindGameObjectWithTag("TrackerCheck");
				CheckMarkerScript trackCheck  			= TrackerChecker.GetComponent<CheckMarkerScript>(); 
	 
				// bStart lives on the tracker and is set here, so this entrance runs only once for
				// this ContentID while that flag stays true.
				if(trackCheck.markerfindFlag &&trackCheck.bStart[(ContentID-1)] ==false)
				{
						basebuttonScript.walk                  	= true;     
						StartEnterAni ();
						trackCheck.bStart[(ContentID-1)]		= true;
				}
			
			
				if(trackCheck.GetFoundContentID(ContentID))
				{
							// The parent sound starts once per found marker. While OceanMap or
							// profile stays true, it is started again only if it has stopped.
							if(sound_onClick == false || ((basebuttonScript.OceanMap == true || basebuttonScript.profile ==true) && transform.parent.audio.isPlaying == false))
				 			{
									transform.parent.audio.loop =true;
									transform.parent.audio.Play();
									sound_onClick			= true;
							 
				   			}
						   // The pose is reset only for newly chosen content. If content 2 is
						   // found, preScriptNum becomes 2; if it is then lost and found again,
						   // bFoundMarker is false but preScriptNum is still 2, so the pose is
						   // kept.
						   if(bFoundMarker == false && trackCheck.preScriptNum	!= ContentID){
				    	
									transform.localEulerAngles 	= new Vector3(0,0,0);
									transform.localPosition		= new Vector3(0,0,0);
									bFoundMarker				= true;
									trackCheck.preScriptNum		= ContentID; 
						    
			   		 		     }	
						 		// Runs before the switch, so a click or replay made this frame
						 		// changes PlayIndex and PlayStart before they are acted on.
						 		CheckMenuState();
					
					
								switch(PlayIndex)
								{
										case (int)PlayIndexPart.PLAY_INDEX_WAIT	:
												if(PlayStart == false)
												{
														PlayStart           	= true  ;
														initFlag				= false ;
													state					= animation[ANI_WAIT];
														transform.audio.loop 	= false;
														transform.audio.clip 	= (AudioClip)audioClips[0];
														transform.audio.Play();
														transform.animation.Play(ANI_ENTER);
														transform.animation.CrossFadeQueued(ANI_WAIT,1 ,QueueMode.CompleteOthers);
										 
												}
												else if(transform.animation.isPlaying == false)
												{
													// Seen again after it was lost: wait resumes, without the entrance.
													transform.animation.Play(ANI_WAIT);
												}
												if(	transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_WAIT))
				 								{
									 
															transform.audio.loop 	= true;
															transform.audio.clip 	= (AudioClip)audioClips[1];
															transform.audio.Play();
												}
												break;
										// Trace: CheckMenuState sets 3 and clears PlayStart, so
										// the first frame takes the else branch, crossfades to eat
										// with wait queued, and starts clip 3 once eat plays. When
										// clip 3 ends, PlayIndex drops to 0 and clip 1 plays once.
										// Case 0 then skips the entrance because PlayStart is
										// true, and loops clip 1.
										case (int)PlayIndexPart.PLAY_INDEX_EAT_MEAT	:
												if(PlayStart == true && transform.audio.isPlaying == false)
												{
														 	transform.audio.Stop();
															PlayIndex	= 0;
										 	state					= animation[ANI_WAIT];
														transform.audio.loop 	= false;
														transform.audio.clip 	= (AudioClip)audioClips[1];
														transform.audio.Play();
												   
												}else{
														if(PlayStart == false)
														{
																animation.CrossFade(ANI_EAT_MEAT,1);
								 								animation.CrossFadeQueued(ANI_WAIT,1,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
																PlayStart = true;
											
														}
														if(	transform.audio.isPlaying == false && transform.animation.IsPlaying(ANI_EAT_MEAT))
				 										{
									 
															transform.audio.loop 	= false;
															transform.audio.clip 	= (AudioClip)audioClips[3];
															transform.audio.Play();
														}
														if(PlayStart == true  && !transform.animation.IsPlaying(ANI_EAT_MEAT)){
		              			
																 	 basebuttonScript.eat_1 	= false;
													        }

													break;
												}
												break;
										default:
											break;	
				
							}

			  
				}else{
				 	// Indices 1 and 2 reach default and start nothing in the switch. On loss
				 	// PlayStart is kept, which decides how case 0 resumes.
				 	PlayIndex     = 0  ;
					bFoundMarker = false;
						transform.animation.Stop();
					transform.audio.Stop();					
					transform.parent.audio.Stop();
						sound_onClick			= false;
			 
					
					 
				}
			
		}
	
		/// <summary>
		/// A click sets an index only while walk is true, in priority order: eat_1 first, then
		/// roar, then plain walk. For example, walk and roar true with eat_1 false gives 2. With
		/// walk false the index stays the same, yet onclick is still cleared. Replay is read only
		/// when no click is pending.
		/// </summary>
		private void CheckMenuState()
		{
				GameObject 			GUI_Base          	=  GameObject.FindGameObjectWithTag("GUI_base");	
				BasebuttonScript 	basebuttonScript  	= GUI_Base.GetComponent<BasebuttonScript>();
	
				GameObject 			GUI_event         	= GameObject.FindGameObjectWithTag("GUI_event");
				Help_ExitScript     EventScript			= GUI_event.GetComponent<Help_ExitScript>();
    
				int					prePlayIndex		= PlayIndex;
	
			    if(basebuttonScript.onclick == true)
			    {
						    if(basebuttonScript.walk == true)
							{
									 if( basebuttonScript.eat_1 == true)
									 {
												PlayIndex	= 3;
	 
									 }else if(basebuttonScript.roar == true){
	              			
												PlayIndex  = 2;
	              			
											}else{
                		
												PlayIndex  = 1;
											}
									
						  		}
			
						   // A new index clears PlayStart and stops the voice, so the switch
						   // starts that part fresh. Choosing the same index again leaves it
						   // running.
						   if(prePlayIndex != PlayIndex)
						   {
						   		  PlayStart     = false;
								  transform.audio.Stop();
						   }
			
						   basebuttonScript.onclick      = false;
			
			    }else if(EventScript.replay_onclick == true){
                    
							transform.audio.Stop();
							transform.animation.Stop ();
						 
                    		transform.localEulerAngles 	= new Vector3(0,0,0);
							transform.localPosition		= new Vector3(0,0,0);
		 
							transform.animation.Play(ANI_ENTER);
							transform.audio.loop 		= false;
							transform.audio.clip 		= (AudioClip)audioClips[0];
							transform.audio.Play();
							transform.animation.CrossFadeQueued(ANI_WAIT );
		 				 
					// PlayStart is left alone: if it is already true, case 0 in this same frame
					// does not restart the entrance again.
					PlayIndex 	= 0;       
                    basebuttonScript.onclick             = false;
                    basebuttonScript.walk                = true;                    
                    basebuttonScript.roar                = false;
                    basebuttonScript.eat_1               = false;
                    basebuttonScript.walk_onClick        = false;
                    EventScript.replay_onclick           = false;
                    JoyScript.defaultAngle = true;
			}
		 
		}

		/// <summary>
		/// Plays the same entrance as case 0, triggered from Update by the tracker's first-sighting
		/// flag.
		/// </summary>
		void StartEnterAni()
		{
				transform.audio.loop        = false;
				transform.audio.clip        = (AudioClip)audioClips[0];
				transform.audio.Play();
		 
				transform.animation.Play(ANI_ENTER);
				animation.CrossFadeQueued(ANI_WAIT,1 ,QueueMode.CompleteOthers);
		 
		}


}
