/*
 * Turns and walks this model from a joystick while the marker tracker reports its ContentID as
 * found, and switches its looping sound and its wait or walk animation to match. Start loads the
 * clips and caches the joystick and global scripts that Update reads, so Start must run first.
 * Each frame Update eases a stored heading toward the joystick angle, faces the model that way and
 * moves it on local x and z. With no touch, it hides footprint effects whose animation has ended.
 */
using UnityEngine;

public class WalkScript10 : MonoBehaviour {

	private GameObject obj;						//JoyStick
	private JoyStickScript script;				//JoyStick_Script
	public Vector3 turn;
	private Vector2 move;
	private Vector3 movePos;
	private Vector3 natural_Rot; //締め用に本体元の奴
	private Vector3 natural_Pos;

	private Vector3 Now_Pos;
	private Vector3 fix_pos;
	
	private float moveAngle;
	public bool bShowContent;
	public int ContentID;
	public bool PosFix;
	public int cnt = 0;
	private float touchMoveAtan;		// どの角度を見ているか（atan用）
	private float touchMoveAngle;		// どの角度でタッチを感知したか（角度変更、防止用）
	private bool evenflag;				//偶数フラグ（立ち止まり防止用）
	private Object[]	audioClips;
	public  string		audio_path;				/// オーディオファイルをストックしたディレクトリのパス
	private GlobalScript_10 GloScript;			// グローバルスクリプト
	private float AniTime;
	private AnimationState state;				//アニメーションステータス（足跡出力用）
	private int effectCount;
	public GameObject[]  footEffect;
	private Vector3 ObjPosion;
	public GameObject[]  footDummy;

	private string ANI_WAIT		   = "wait";
	private string ANI_WALK		   = "walk";

	private string ANI_WAIT_1	   = "wait_1";
	private string ANI_WALK_1	   = "walk_1";

	/// <summary>
	/// The most degrees the heading turns in one frame. A gap under 8 degrees is closed at once.
	/// </summary>
	private float rotation_speed = 8.0f;
	private float lockAngle = 10.0f;

	// Use this for initialization
	void Start () 
	{
		//オーディオクリップ取得
		GetAudioClips();
		//グローバルスクリプト取得
		GloScript = transform.GetComponent<GlobalScript_10>();
		
		//Get the Game Object having Tag "JoyStick"
		obj = GameObject.FindGameObjectWithTag("JoyStick");
		//Get the Script from that joystick object
		script = obj.GetComponent<JoyStickScript>();


		//ベース取得
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript = GUI_base.GetComponent<BasebuttonScript>();
	}

	//オーディオクリップ取得
	private void GetAudioClips(){
		// AudioClipのリストを作成
		audioClips = new Object[15];
		// Resources フォルダから AudioClip を取得
		audioClips = Resources.LoadAll(this.audio_path);
		// オーディオの再生を停止
		transform.audio.Stop();
	}

	// Update is called once per frame
	void Update () 
	{
		float test;
		//ベース取得
		GameObject GUI_base = GameObject.FindGameObjectWithTag("GUI_base");
		BasebuttonScript baseScript = GUI_base.GetComponent<BasebuttonScript>();
		//Get the Game Object having Tag "TrackerCheck" and got the Script of it
		CheckMarkerScript checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent <CheckMarkerScript>();
		
		// All per-frame work runs only while the tracker reports this ContentID. Otherwise
		// position, sound and animation stay as they are.
		if(checkMarkerScript.GetFoundContentID(ContentID))
		{
			turn = transform.localEulerAngles;
			//when joystick is trigger
			if (script.touchIn == true)
			{
				// The heading turns the shorter way round. For example, heading 350 and joystick
				// 10 give a gap of 340, which is over 180, so the heading goes to 358, then 366
				// wraps to 6, and then the 4-degree gap snaps it to 10. A gap of exactly 180
				// matches no branch, so the heading holds.
				if(script.MoveAngle > moveAngle){
					if(script.MoveAngle-moveAngle < 180){
						if(script.MoveAngle-moveAngle < rotation_speed){
							moveAngle = script.MoveAngle;
						}else{
							 moveAngle += rotation_speed;
						}
					}else if( (script.MoveAngle-moveAngle) > 180 ){
						moveAngle -= rotation_speed;
						if(moveAngle < 0.0f){
							moveAngle += 360.0f;
						}
					}
				}else{
					if( (moveAngle-script.MoveAngle) < 180){
						if( (moveAngle-script.MoveAngle) < rotation_speed){
							moveAngle = script.MoveAngle;							
						}else{
							moveAngle -= rotation_speed;
						}
					}else if( (moveAngle-script.MoveAngle) > 180 ){
						moveAngle += rotation_speed;
						if(moveAngle > 360.0f){
							moveAngle -= 360.0f;
						}
					}
				}

				// Yaw is 270 minus the heading, kept non-negative. Heading 300 gives -30, plus
				// 360, so yaw 330.
				if((270.0f - moveAngle) < 0.0f)
				{
					turn.y = (270.0f - moveAngle) + 360.0f;
				}else{
					turn.y = 270.0f - moveAngle;
				}

				transform.localEulerAngles = turn;
				
					//二次元ベクトルに変換
					float rate = moveAngle * Mathf.PI / 180.0f;
					move.x = Mathf.Cos(rate);
					move.y = Mathf.Sin(rate);
					
					//設定してないから速度調整代入
					move.x *= 0.017f;
					move.y *= 0.017f;
					
					// This moves a fixed 0.017 per frame with no frame-time factor, against the
					// (cos, sin) direction. Heading 0 lowers x by 0.017 and heading 90 lowers z by
					// 0.017.
					movePos = transform.localPosition;
					movePos.x -= move.x;
					movePos.z -= move.y;
					transform.localPosition = movePos;

				
			}
		else
		{
				//足跡は徐々に消える
				for (int i = 0; i < footEffect.Length; i++) {
					if(footEffect[i].transform.animation.isPlaying == false)
					{
						SetRenderControl(footEffect[i],false);
		}
				}
			}

			if(script.defaultAngle == true)
			{
				turn.y = 340.0f;
				transform.localEulerAngles = turn;
			}

		
			//とりあえず歩きの時はオーディオとアニメーションオンとする
			//待機音
			if((baseScript.walk == true) && (baseScript.eat_1 == false))
			{
				// The IsPlaying guards make each switch fire once rather than restart the looping
				// clip every frame.
				if(!script.touchIn && !transform.animation.IsPlaying(ANI_WAIT) && !transform.animation.IsPlaying("enter") && !GloScript.initFlag)
				{
					//音の処理
					transform.audio.Stop();
					transform.audio.loop = true;
					transform.audio.clip = (AudioClip)audioClips[1];
					transform.audio.Play();
					
					//アニメーション処理
					transform.animation.CrossFade(ANI_WAIT,0.5f);
				}
					//脚音処理
				else if(script.touchIn && !transform.animation.IsPlaying(ANI_WALK)){
					//歩行時間のみ足跡付ける
					state = this.animation[ANI_WALK];

					//音の処理
					transform.audio.loop = true;
					// Clips are indexed in the order LoadAll returns them, so audio_path must
					// yield at least three assets, and index 1 and 2 must be AudioClips or the
					// cast throws.
					transform.audio.clip = (AudioClip)audioClips[2];
					transform.audio.Play();

					//アニメーション処理
					transform.animation.CrossFade(ANI_WALK,0.5f);
					
					//足跡処理
					effectCount = 0;
				}

			}


		evenflag = false;
		}
	}	
	/// <summary>
	/// Sets enabled to flag on every Renderer of Obj and its children.
	/// </summary>
	void SetRenderControl(GameObject Obj,bool flag)
	{
		Renderer[] rds = Obj.transform.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer rd in rds){
			if (rd.enabled != flag) rd.enabled = flag;
		}
				
	}
	

}
