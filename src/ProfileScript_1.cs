/*
 * Plays a profile or ocean-map animation on this object, following GUI button flags that are read
 * every frame. CheckMenuState maps OceanMap, which takes priority, or profile to PlayIndex, or to
 * -1 when neither is set. Update's switch then starts the matching clip, and -1 starts nothing.
 */
using UnityEngine;

public class ProfileScript_1 : MonoBehaviour {
	
	enum PlayIndexPart
	{
		PLAY_INDEX_Profile1 = 0,
		PLAY_INDEX_Profile2,
		PLAY_INDEX_OceanMap1,
		PLAY_INDEX_OceanMap2,
		
	};
	/// <summary>
	/// -1 means no panel; only -1, OceanMap1 and Profile1 are ever assigned.
	/// </summary>
	private int PlayIndex;

	CheckMarkerScript checkMarkerScript;
	readonly string ANI_Profile1 = "P_ani01";
	readonly string ANI_Profile2 = "P_ani02";

	readonly string ANI_OceanMap1 = "M_ani01";
	readonly string ANI_OceanMap2 = "M_ani02";
	// Use this for initialization
	void Start () {
		PlayIndex = -1;
		SetAnimationPlayMode ();
	}
	
	void SetAnimationPlayMode()
	{
		// The first clips play once and the second clips loop; Stop keeps the object idle until a
		// panel is chosen.
		transform.animation[ANI_Profile1].wrapMode = WrapMode.Once;
		transform.animation[ANI_Profile2].wrapMode = WrapMode.Loop;

		transform.animation[ANI_OceanMap1].wrapMode = WrapMode.Once;
		transform.animation[ANI_OceanMap2].wrapMode = WrapMode.Loop;

		transform.animation.Stop ();


		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript GUI_baseScript = GUI_base.GetComponent("BasebuttonScript") as BasebuttonScript;


		checkMarkerScript = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent ("CheckMarkerScript") as CheckMarkerScript;
			CheckMenuState();
			
			switch(PlayIndex)
			{
				case((int)PlayIndexPart.PLAY_INDEX_OceanMap1):
					
					
					// Play is called every frame, and on a clip that is already playing it does
					// not rewind, so the looping map clip continues.
					transform.animation.Play(ANI_OceanMap2);	
					
					break;
				case((int)PlayIndexPart.PLAY_INDEX_Profile1):
					// The intro plays only until the loop takes over; after that, repeating Play
					// would restart the intro.
					// Profile2 is queued once, with the intro.
					if(transform.animation.IsPlaying(ANI_Profile2) == false && transform.animation.IsPlaying(ANI_Profile1) == false)
					{
					transform.animation.Play(ANI_Profile1);	
					animation.CrossFadeQueued(ANI_Profile2,1.0f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
					}
					break;
				default:
					break;
			}

		
		

		

	}
	void CheckMenuState()
	{
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript GUI_baseScript = GUI_base.GetComponent("BasebuttonScript") as BasebuttonScript;
		
		GameObject GUI_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript help_ExitScript = GUI_event.GetComponent("Help_ExitScript") as Help_ExitScript;

		
		
		
		if(GUI_baseScript.OceanMap == true)
		{
				PlayIndex = (int)PlayIndexPart.PLAY_INDEX_OceanMap1;
		}
		else if(GUI_baseScript.profile == true)
		{
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_Profile1;
		}
		else
		{
			// With neither flag set, -1 matches no case, so whatever was last playing keeps going.
			PlayIndex = -1;
		}
		
		
	}
}
