using UnityEngine;

/// <summary>
/// Turns and walks the character on the joystick's angle while its marker is found, and switches
/// wait and walk motions with their looping sounds.
/// </summary>
public class WalkScript9 : MonoBehaviour
{
	private GameObject obj;			// 조이스틱 이벤트 받을 오브젝트. 
	private JoyStickScript script;		// obj의 script. 
	public Vector3 turn;		// 제자리에서 회전하는 모습(카메라시점-y축회전,say리턴모션 )
	private Vector2 move;		// 등속운동에 의한 이동 경로		: 조이스틱으로 이동 
	private Vector3 movePos;	// 이동경로 중첩(move) -> (movePos)
	private Vector3 natural_Rot;
	private Vector3 natural_Pos;
	private Vector3 Now_Pos;
	private Vector3 fix_pos;
	private float moveAngle;	// 조이스틱의 각도 
	
	public bool bShowContent = false;		// 콘텐츠 on/off 체크키 
	public int ContentID;			// 콘텐츠 구별 멤버.
	public bool PosFix = false;
	
	public int cnt;
	private float touchMoveAtan;
	private float touchMoveAngle;
	private float rotation_speed = 8f;		// 캐릭터가 회전 움직이는 속도에 영향
	private float lockAngle = 10f;
	private bool evenflag = false;
	private Object[] audioClips;
	public string audio_path;
	GlobalScript_9 GloScript;
	private int effectCount = 0;
	private float AniTime;
	public GameObject[] footEffect;				// footDummy, footEffect = 0 : right, 1 : left
	AnimationState state;
	private Vector3 ObjPosion;
	
	public GameObject[] footDummy;
	
	// 캐릭터 모션 종류. 
	private string ANI_WAIT = "wait";
	private string ANI_WALK = "walk";
	private string ANI_WAIT_1 = "wait_1";
	private string ANI_WALK_1 = "walk_1" ;
	
	void Start () 
	{
		GetAudioClips();			// 오디오 로드 	
		GloScript = transform.GetComponent<GlobalScript_9>();
		obj = GameObject.FindGameObjectWithTag("JoyStick");		// 조이스틱에 붙어있는 object를 받아옴 
		script = obj.GetComponent<JoyStickScript>();
		GameObject GUIController = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript BaseScript = GUIController.GetComponent<BasebuttonScript>();
	}
	
	// 오디오 소스 불러오기 (interaction Coin_Walk )
	void GetAudioClips()
	{
		audioClips = new Object[15];
		audioClips = Resources.LoadAll(audio_path);
		this.transform.audio.Stop();
	}
	
	void Update () 
	{
		GameObject GUIController = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript BaseScript = GUIController.GetComponent<BasebuttonScript>();
		GameObject TrackerCheckObj = GameObject.FindGameObjectWithTag("TrackerCheck");
		CheckMarkerScript scriptMarker = TrackerCheckObj.GetComponent<CheckMarkerScript>();
		
		if(scriptMarker.GetFoundContentID(ContentID))
		{
			turn = transform.localEulerAngles;			// 카메라에서 본 캐릭터 고개의 x,y,z 값 
		
			// 조이스틱이 움직이는 각도만큼 이동 & 회전 
			if(script.touchIn) 
			{	
				
				// Eases moveAngle toward the joystick angle by at most rotation_speed (8) degrees
				// per frame, taking the shorter way round. Example: 350 to 10 gives a difference
				// of 340, over 180, so it steps down to 342 and keeps turning that way.
				if(script.MoveAngle > moveAngle)
				{
					if(script.MoveAngle - moveAngle < 180)
					{
						if(script.MoveAngle - moveAngle < rotation_speed)
						{
							moveAngle = script.MoveAngle;
						}
						else
						{
							moveAngle += rotation_speed;		// 캐릭터 회전 속도	: rotation_speed
						}
					}
					else if(script.MoveAngle - moveAngle > 180)				// 360도 회전 넘어갈때 max-check
					{
						moveAngle -= rotation_speed;
						if(moveAngle < 0)
						{
							moveAngle += 360;
						}
					}
				}
				
				else if(moveAngle - script.MoveAngle < 180)
				{
					if(moveAngle - script.MoveAngle < rotation_speed)
					{
						moveAngle = script.MoveAngle;
					}
					else
					{
						moveAngle -= rotation_speed;
					}
				}
				else if(moveAngle - script.MoveAngle > 180)					// 360도 회전 넘어갈때 max-check
				{
					moveAngle += rotation_speed;
					// A moveAngle above 360 is pulled down by 360 here, so this branch leaves
					// moveAngle in the range 0 to 360.
					if(moveAngle > 360)
					{
						moveAngle -= 360;
					}
				}
						
				// Maps the joystick angle to a yaw and keeps it in 0..360: moveAngle 300 gives
				// 270-300+360 = 330.
				if(270 - moveAngle < 0)
				{
					turn.y = (270 - moveAngle) + 360;
				}
				else
				{
					turn.y = 270 - moveAngle;
				}
				
				transform.localEulerAngles = turn;
				
				float atan = moveAngle * Mathf.PI / 180; 
				move.x = Mathf.Cos(atan);
				move.y = Mathf.Sin(atan);
				
				// 가장 중요한 삼각함수 부분!! move.y(sin)는 -1 < sin < 1. 
				move.x *= 0.02f;			// 중요!!  이동 속도가 cos*0.02로 조절됨. 
				move.y *= 0.02f;
				
				
				
				movePos = transform.localPosition;  // 현재 localPosition을 movePos에 저장 
				movePos.x = movePos.x - move.x; 
				movePos.z = movePos.z - move.y;
				transform.localPosition = movePos;

			}
			else
			{
				// With no touch, each foot effect is hidden once its own animation has ended, so a
				// step effect that is still playing finishes first.
				for(int i = 0; i < footEffect.Length; i++)
				{
					if(!footEffect[i].transform.animation.isPlaying)
					{
						SetRenderControl(footEffect[i], false);
					}
				}
			}
			
			
			// defaultAngle overrides the joystick yaw set above and fixes the facing at 340
			// degrees.
			if(script.defaultAngle)			// default 각도: 340도 설정. 
			{
				turn.y = 340;
				transform.localEulerAngles = turn;
			}
				
			
			if(BaseScript.walk && !BaseScript.eat_1)									// 아이콘을 클릭했을때만 
			{				
				// The wait sound and motion only start once "enter" is over and initFlag is false.
				// The IsPlaying check stops them restarting every frame.
				if(!script.touchIn && !GetComponent<Animation>().IsPlaying(ANI_WAIT) && !GetComponent<Animation>().IsPlaying("enter") && GloScript.initFlag == false)		// Wait 모션. touchIn이 아니고 enter가 끝난상태일때 
				{
					this.transform.audio.Stop();
					this.transform.audio.loop = true;			// for ANI_WAIT
					// Index 1 is the wait clip and index 2 the walk clip. Both depend on the order
					// Resources.LoadAll returns for audio_path, and at least three clips must
					// load.
					this.transform.audio.clip = (AudioClip)audioClips[1];
					this.transform.audio.Play();		// 이름 : Coin_wait  (재생 타이밍 맞추기) 
					transform.GetComponent<Animation>().CrossFade(ANI_WAIT, 0.5f);
				} 
				else if(script.touchIn && !GetComponent<Animation>().IsPlaying(ANI_WALK))		// Walk 모션. touchIn이 되어있고 walk가 아닐 때 
				{
					state = animation[ANI_WALK];
					this.transform.audio.loop = true;			// for ANI_WALK 
					this.transform.audio.clip = (AudioClip)audioClips[2];
					this.transform.audio.Play();				// 이름 : Coin_walk_01  (재생 타이밍 맞추기)
					transform.GetComponent<Animation>().CrossFade(ANI_WALK, 0.5f);
					effectCount = 0;
				}
			}
			
			evenflag = false;
			
		}
}

	/// <summary>
	/// Only writes Renderer.enabled where it differs, for every renderer under Obj including
	/// itself.
	/// </summary>
	void SetRenderControl(GameObject Obj,bool flag) 
	{
		Renderer[] renders = Obj.transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders) 
		{
			if (r.enabled != flag)
			{
				r.enabled = flag;
			}
		}
	}
}
