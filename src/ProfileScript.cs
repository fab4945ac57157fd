using UnityEngine;

/// <summary>
/// Each frame, this picks the profile or sea-area animation from the menu flags on the object
/// tagged "GUI_base".
/// </summary>
public class ProfileScript : MonoBehaviour {
	
	private int PlayIndex;
	private CheckMarkerScript checkMarkerScript;
	
	private enum PlayIndexPart
	{
		PLAY_INDEX_Profile1 = 0,					// プロフィール
		PLAY_INDEX_Profile2 = 1,
		PLAY_INDEX_OceanMap1 = 2,					// 海域図
		PLAY_INDEX_OceanMap2 = 3
	}
	
	private readonly string ANI_Profile1   = "P_ani01";
	private readonly string ANI_Profile2   = "P_ani02";
	private readonly string ANI_OceanMap1  = "M_ani01";
	private readonly string ANI_OceanMap2  = "M_ani02";
	
	// Use this for initialization
	void Start () {
		// -1 matches no case in Update, so nothing plays until a menu flag is set.
		PlayIndex = -1;
		// Wrap modes must be set before the first Play, since Play uses the state's current wrap
		// mode.
		SetAnimationPlayMode();
	}
	
	// ループさせるアニメーションを登録
	void SetAnimationPlayMode()
	{
		// ワンショット再生（戻り値無し）
		transform.animation[ANI_Profile1].wrapMode = WrapMode.Once;				// プロフィール
		// ループ再生（戻り値あり）
		transform.animation[ANI_Profile2].wrapMode = WrapMode.Loop;
		// ワンショット再生（戻り値無し）
		transform.animation[ANI_OceanMap1].wrapMode = WrapMode.Once;			// 海域図
		// ループ再生（戻り値あり）
		transform.animation[ANI_OceanMap2].wrapMode = WrapMode.Loop;
		
		// アニメーションを停止
		transform.animation.Stop();
	}
	
	// Update is called once per frame
	void Update () 
	{
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript = GUI_base.GetComponent<BasebuttonScript>();
		//Get the Game Object having Tag "TrackerCheck" and got the Script of it
		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent <CheckMarkerScript>();	

		// The index is rebuilt from the menu flags every frame, so closing the menu drops it back
		// to -1 on the next frame.
		CheckMenuState();
		
		// Index -1 leaves the current animation running; nothing here stops it.
		switch(PlayIndex)
		{
		
		case (int)PlayIndexPart.PLAY_INDEX_OceanMap2:
			// 海域図
			transform.animation.Play(ANI_OceanMap2);
			break;
		// Profile1 plays once, then Profile2 takes over and loops.
		case (int)PlayIndexPart.PLAY_INDEX_Profile1:
			// プロフィール
			if(transform.animation.IsPlaying(ANI_Profile2)==false && transform.animation.IsPlaying(ANI_Profile1)==false)
			{
				transform.animation.Play(ANI_Profile1);
				// This is queued once, with Profile1; CompleteOthers holds it until Profile1 ends,
				// then it fades in over 1 second.
				animation.CrossFadeQueued(ANI_Profile2,1.0f,QueueMode.CompleteOthers,PlayMode.StopSameLayer);
			}
			
			break;
		}
		
	}
	
	void CheckMenuState()
	{
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript = GUI_base.GetComponent<BasebuttonScript>();
		
		GameObject GUI_event = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript eventScript = GUI_event.GetComponent<Help_ExitScript>();
		
		// 海域図
		if(baseScript.OceanMap == true)
		{
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_OceanMap2;
		}
		// プロフィール
		else if(baseScript.profile == true)
		{
			PlayIndex = (int)PlayIndexPart.PLAY_INDEX_Profile1;
		}
		// メニューから閉じた場合
		else
		{
			PlayIndex = -1;
		}
	}
}
