using UnityEngine;
using System.Collections;
using System.IO;
using System;
using Vuforia;

public class BasebuttonScript : MonoBehaviour {

	public bool onclick;
	public bool onclick_02;
	public bool walk;
	public bool eat_1;
	public bool roar;
	public bool OceanMap;
	public bool profile;
	public bool walk_onClick;
	public bool bContent;																			// 현재 제공되고 있는 컨텐츠 여부 
    public int scriptNum;																		// 현재 제공되는 컨텐츠 ID
	int preNum;																					// 이전 컨텐츠 ID
	public float cnt;																				// 버튼 메뉴가 보여질 때 애니메이션을 위해 사용
	// 스캔 애니메이션을 보여주는 객체
	private GameObject SacnObj;
	// 지도, 프로필 화면에서 배경을 가려줌
	private GameObject BackObj;
	
	// F-2 : 화면 상태, 사용자 명령에 따라 바뀌는 텍스쳐 이미지 로딩
	private Texture2D MenuA;
	private Texture2D MenuD;
	private Texture2D Menubar;
	private Texture2D EatA;
	private Texture2D EatD;
	private Texture2D RoarA;
	private Texture2D RoarD;
	private Texture2D EventA;
	private Texture2D EventD;
	private Texture2D OceanMapA;
	private Texture2D OceanMapD;

	// F-2 : 제스쳐 컨트롤러 외의 부분 처리를 위한 버튼 크기 저장
	private Rect MenuRect;
	private Rect MenubarRect;
	private Rect WalkRect;
	private Rect EatRect;
	private Rect RoarRect;
	private Rect EventRect;

	// F-2 : 화면 상태, 사용자 명령에 따라 바뀌는 스타일 정의
	private GUIStyle MenuStyle;
	private GUIStyle MenubarStyle;
	private GUIStyle EatStyle;
	private GUIStyle RoarStyle;
	private GUIStyle EventStyle;
	private GUIStyle OceanMapStyle;


	// F-2 : 카메라 버튼을 위한 텍스쳐 이미지 로딩
	private Texture2D CameraA;
	private Texture2D CameraD;
	// F-2 : 카메라 버튼을 위한 스타일 정의
	private Rect CameraRect;
	private GUIStyle CameraStyle;

    // F-3 : 타겟 개수
	private GameObject[] objs;


	// p1 : 파일 저장을 위한 경로.
	static string PHOTO_PATH = "";
	static string PHOTO_FILE_PATH = "";

	// p2 : 이미지 배경과 이미지 저장, 공유, 버튼 텍스쳐
	private Texture2D PhotoBox;
	private Texture2D PhotoSaveA;
	private Texture2D PhotoSaveD;
	private Texture2D PhotoShareA;
	private Texture2D PhotoShareD;
	private Texture2D PhotoCapture;
	private Texture2D PhotoSaved;
	private Texture2D PhotoBack;
	// F-2 : 이미지 viewer 를 종료하는 버튼을 위한 텍스쳐 이미지 로딩
	private Texture2D CloseA;
	private Texture2D CloseD;

	// F-2 : 이미지 배경과 이미지 저장, 공유, 버튼 스타일
	private GUIStyle PhotoBoxStyle;
	private GUIStyle PhotoSaveStyle;
	private GUIStyle PhotoShareStyle;
	private GUIStyle PhotoCaptureStyle;
	private GUIStyle PhotoSavedStyle;
	private GUIStyle PhotoBackStyle;
	// F-2 : 이미지 viewer 를 종료하는 버튼 스타일
	private GUIStyle CloseStyle;	// win

	// F-3 : 맵 팝업 되었을때 exit 버튼
	private GUIStyle MapCloseStyle;

	// F-3 : close 버튼의 애니메이션 용 스타일
	private GUIStyle CloseAni;

	// p2 : 이미지 배경과 이미지 저장, 공유, 버튼 영역 Rect 선언
	private Rect PhotoBoxRect;
	private Rect PhotoSaveRect;
	private Rect PhotoSaveRect_IOS;		// ios 에서는 share 만 있음.
	private Rect PhotoShareRect;
	private Rect PhotoCaptureRect;
	private Rect PhotoSavedRect;
	private Rect PhotoBackRect;
	// F-2 : 이미지 viewer 를 종료하는 버튼 Rect
	private Rect CloseRect;			// win
	private Rect MapCloseRect;		// F-3 : 맵을 등록시키는 팝업창 종료 버튼

	// F-3 : Help Panel 
	private GameObject obj_Help;
	private Help_ExitScript script_Help;

	// F-3 : 카드가 인식되는지 체크하는 스크립트
	private CheckMarkerScript checkMarkerScript;

	private bool close_Onclick;
	// 사진 객체
	public bool photo_Onclick;
	private bool photosave_Onclick;
	public bool photo_Show;

	// p1 : 카메라 객체 4개 중 비취지는 객체를 찾기 위한 camera 배열
	private Camera[] cameras;	
	private Camera photoCam;

	// p1 : photoName 는 화면 촬영시 생성되는 파일명.
	// p1 : photoByte 는 화면 촬영시 생성되는 파일 이진파일.
	// p1 : state 는 화면 리뷰가 보여질 때 쯤 상태 변경을 독려함.
	// p1 : photoTex 는 촬영을 통해 이미지 저장시 텍스쳐 이미지 형식으로 보여질 데이터
	// p1 : renderTex 는 화면 촬영시 렌터링 텍스쳐로 교체해주는 RenderTexture 객체
	private string photoName;
	private byte[] photoByte;
	private int photoState;
	private Texture2D photoTex;
	private RenderTexture renderTex;

	// p1 : clickSound 버튼 클릭시 효과음
	// p1 : shutterSound 사진 저정시 촬영되는 셔터의 효가능
	private AudioClip clickSound;
	private AudioClip shutterSound;

	// p2 : saveCnt 이미지 저장이 완료되었다는 상태의 이미지 정보를 보여줌.
	private float saveCnt;
	private bool menu_open = true;

	// GUI 버튼 생성이 한번에 나타날 수 있도록 애니메이션으로 보이게 하기 위한 프레임 번호
	private bool menu_start = true;
	private float FRAME_RATE = 10f;

    private GameObject[] Targets;
    private GameObject Target;
    private ContentIDScript script_ContentId;
	void Start () 
	{
		Targets = GameObject.FindGameObjectsWithTag ("Target1");

		GetButtonTextureFromResource ();
		MakeBtnStyle();
		SacnObj = GameObject.FindGameObjectWithTag ("Scan");
		// The scan animation must loop, because it plays for as long as no card is recognised.
		SacnObj.transform.animation ["ani01"].wrapMode = WrapMode.Loop;
		BackObj = GameObject.FindGameObjectWithTag ("CanvasPanel");
		BackObj.SetActive(false);
		// Both strings name the same folder. PHOTO_PATH is a filesystem path for writing, and
		// PHOTO_FILE_PATH is the file URI form handed to Android intents.
		PHOTO_PATH = "/mnt/sdcard/DCIM/ARCard/";
		PHOTO_FILE_PATH = "file:///sdcard/DCIM/ARCard/";

		// 타겟 개수 (탐지 코드에서만 이용하면 에러 발생, 주의!)
		objs = GameObject.FindGameObjectsWithTag ("Target");

		// F-3 : 이벤트 씬 액티브 판단용
		obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
		script_Help = obj_Help.GetComponent<Help_ExitScript>();

		// F-3 : 가장 우선적으로 탐지되는 TrackHandle 에 접근하여 스트립트 활용
		checkMarkerScript = GameObject.FindGameObjectWithTag("TrackerCheck").GetComponent<CheckMarkerScript>();

		// p1 : 사진 저장 경로 검사 및 폴더 생성
		cameras = Camera.allCameras;

		// p1 : 현재 켜져있는 카메라 확인
		for (int i = 0; i < cameras.Length; i++)
		{
			// If several cameras carry the MainCamera tag, the last one found wins. If none does,
			// photoCam stays null.
			if (cameras[i].tag == "MainCamera")
			{
				photoCam = cameras[i];
			}
		}

		// p1 : 경로 생성
		DirectoryInfo tempDir = new DirectoryInfo(PHOTO_PATH);
		// The folder is created once at start, so File.WriteAllBytes never runs into a missing
		// directory.
		if (tempDir.Exists == false) {
			tempDir.Create();
		}

		// p2 : 이미지 관련 리소스 미리 로드
		GetTextureFromResource();
		MakeGUIStyle();
		GetGUIRect();

		// p1 : 버튼 클릭음, 셔터음 미리 로드
		clickSound = Resources.Load("Sound/click") as AudioClip;
		shutterSound = Resources.Load("Sound/shutter") as AudioClip;

		// 이벤트 Sound 추가
		transform.audio.loop = false;
		transform.audio.Stop ();
	}

	// GUI 버튼 텍스처 이미지 읽기 (각 처리별 버튼이 다름)
	public void GetButtonTextureFromResource()
	{
		MenuA = Resources.Load ("Images/GUI/hidden_btn") as Texture2D;		// 메뉴버튼
		MenuD = Resources.Load ("Images/GUI/show_btn") as Texture2D;		// 메뉴버튼
		Menubar = Resources.Load ("Images/GUI/Bt_bg") as Texture2D;			// 햄버거 메뉴
		EatA = Resources.Load ("Images/GUI/EatA") as Texture2D;				// 먹기버튼
		EatD = Resources.Load ("Images/GUI/EatD") as Texture2D;				// 먹기버튼
		RoarA = Resources.Load ("Images/GUI/RoarA") as Texture2D;			// 포효버튼
		RoarD = Resources.Load ("Images/GUI/RoarD") as Texture2D;			// 포효버튼
		EventA = Resources.Load ("Images/GUI/EventA") as Texture2D;			// 이벤트 버튼
		EventD = Resources.Load ("Images/GUI/EventD") as Texture2D;			// 이벤트 버튼
		CameraA = Resources.Load ("Images/GUI/CameraA") as Texture2D;		// 카메라 버튼
		CameraD = Resources.Load ("Images/GUI/CameraD") as Texture2D;		// 카메라 버튼
		OceanMapA = Resources.Load ("Images/GUI/OceanMapA") as Texture2D;	// 지도 버튼
		OceanMapD = Resources.Load ("Images/GUI/OceanMapD") as Texture2D;	// 지도 버튼
	}

	// 버튼 생성
	public void MakeBtnStyle()
	{
		MenuStyle = new GUIStyle ();
		MenuStyle.alignment = TextAnchor.MiddleCenter;
		MenuStyle.normal.background = MenuD;

		MenubarStyle = new GUIStyle ();
		MenubarStyle.alignment = TextAnchor.MiddleCenter;
		MenubarStyle.normal.background = Menubar;
		
		EatStyle = new GUIStyle ();
		EatStyle.alignment = TextAnchor.MiddleCenter;
		EatStyle.normal.background = EatA;
		EatStyle.active.background = EatD;
		RoarStyle = new GUIStyle ();
		RoarStyle.alignment = TextAnchor.MiddleCenter;
		RoarStyle.normal.background = RoarA;
		RoarStyle.active.background = RoarD;
	
		OceanMapStyle = new GUIStyle ();
		OceanMapStyle.alignment = TextAnchor.MiddleCenter;
		OceanMapStyle.normal.background = OceanMapA;
		OceanMapStyle.active.background = OceanMapD;	
	
		EventStyle = new GUIStyle ();
		EventStyle.alignment = TextAnchor.MiddleCenter;
		EventStyle.normal.background = EventA;
		EventStyle.active.background = EventD;
		
		CameraStyle = new GUIStyle ();
		CameraStyle.alignment = TextAnchor.MiddleCenter;
		CameraStyle.normal.background = CameraA;
		CameraStyle.active.background = CameraD;
	}

	// P2 : 저장 관련 객체 이미지 읽기
	private void GetTextureFromResource() {
		PhotoSaveA = Resources.Load ("Images/GUI/captureSaveA") as Texture2D;
		PhotoSaveD = Resources.Load ("Images/GUI/captureSaveD") as Texture2D;
		PhotoShareA = Resources.Load ("Images/GUI/captureShareA") as Texture2D;
		PhotoShareD = Resources.Load ("Images/GUI/captureShareD") as Texture2D;
		PhotoCapture = Resources.Load ("Images/GUI/capture_ing") as Texture2D;
		PhotoSaved = Resources.Load ("Images/GUI/captureSave_ok") as Texture2D;
		PhotoBack = Resources.Load ("Images/GUI/captureBack") as Texture2D;

		CloseA = Resources.Load ("Images/GUI/close") as Texture2D;
		CloseD = Resources.Load ("Images/GUI/close_gray") as Texture2D;

	}

	// P2 : 저장 관련 객체 이미지 생성
	private void MakeGUIStyle(){
		PhotoBoxStyle = new GUIStyle ();
		PhotoBoxStyle.alignment = TextAnchor.MiddleCenter;
		
		PhotoSaveStyle = new GUIStyle ();
		PhotoSaveStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSaveStyle.normal.background = PhotoSaveA;
		PhotoSaveStyle.active.background = PhotoSaveD;
		
		PhotoShareStyle = new GUIStyle ();
		PhotoShareStyle.alignment = TextAnchor.MiddleCenter;
		PhotoShareStyle.normal.background = PhotoShareA;
		PhotoShareStyle.active.background = PhotoShareD;
		
		PhotoCaptureStyle = new GUIStyle ();
		PhotoCaptureStyle.alignment = TextAnchor.MiddleCenter;
		PhotoCaptureStyle.normal.background = PhotoCapture;
		
		PhotoSavedStyle = new GUIStyle ();
		PhotoSavedStyle.alignment = TextAnchor.MiddleCenter;
		PhotoSavedStyle.normal.background = PhotoSaved;
		
		PhotoBackStyle = new GUIStyle ();
		PhotoBackStyle.alignment = TextAnchor.MiddleCenter;
		PhotoBackStyle.normal.background = PhotoBack;

		CloseStyle = new GUIStyle ();
		CloseStyle.alignment = TextAnchor.MiddleCenter;
		CloseStyle.normal.background = CloseA;
		CloseStyle.active.background = CloseD;

		CloseAni = new GUIStyle ();
		CloseAni.alignment = TextAnchor.MiddleCenter;
		CloseAni.normal.background = CloseD;
		CloseAni.active.background = CloseD;

		MapCloseStyle = new GUIStyle ();
		MapCloseStyle.alignment = TextAnchor.MiddleCenter;
		MapCloseStyle.normal.background = CloseA;
		MapCloseStyle.active.background = CloseD;
	}
	
	// p2 : 이미지 미리보기 화면(찍은 이미지 보기 창)의 각 버튼 영역 저장
	private void GetGUIRect() {
		float mapWidth = Screen.width * 0.8f;
		float mapHeight = Screen.height * 0.8f;

		float boxWidth = Screen.width * 0.65f;
		float boxHeight = Screen.height * 0.65f;

		float width = Screen.width * 0.06f;
		float height = width;

		float width2 = Screen.width * 0.2f;
		float height2 = Screen.width * 0.05f;

		float mapWidthOffset = (Screen.width - Screen.width * 0.8f) / 2;
		float mapHeightOffset = (Screen.height - Screen.height * 0.8f) / 2;

		// Example with a 1000x600 screen: the map area is 800x480 at offset 100,60, and the box is
		// 650x390. That puts the box at x = 100 + 75 = 175 and y = 60 + 90 / 3 * 2 = 120, two
		// thirds down the spare height.
		PhotoBoxRect = new Rect (mapWidthOffset + (mapWidth - boxWidth) / 2, mapHeightOffset + (mapHeight - boxHeight) / 3 * 2, boxWidth, boxHeight);
		// The button positions scale from the map offsets. With the same screen, Save sits at
		// 330,450 and Share at 600,450.
		PhotoSaveRect = new Rect (mapWidthOffset * 3.3F, mapHeightOffset * 7.5F, width, height);
		PhotoSaveRect_IOS = new Rect ((Screen.width - width) / 2, mapHeightOffset * 7.5F, width, height);
		PhotoShareRect = new Rect (mapWidthOffset * 6F, mapHeightOffset * 7.5F, width, height);
		// Screen.width / 3 is integer division, so a width of 1000 gives 333.
		PhotoCaptureRect = new Rect (Screen.width / 3, Screen.height / 2, Screen.width * 2 / 6, ((Screen.width * 2 / 6)*0.253f));
		PhotoSavedRect = new Rect ((Screen.width - width2) / 2, Screen.height / 5 * 3, width2, height2);
		PhotoBackRect = new Rect (mapWidthOffset, mapHeightOffset, mapWidth, mapHeight);

		CloseRect = new Rect (mapWidthOffset + mapWidth - (width + 30), mapHeightOffset + 35, width, height);
		MapCloseRect = new Rect (mapWidthOffset + mapWidth - (width + 30), mapHeightOffset + 35, width, height);
	}

	void Update()
	{
		GetButtonRect();
	}

    private void GetButtonRect()
    {
        // menu_open 이 true 일 때 모든 버튼 목록이 보임
        if (menu_open) {
            // 버튼 출력 (event 발생시 현재 event 버튼은 보이지 않고 event 를 나타내는 애니메이션이 보이게 됨) 
            if (cnt < FRAME_RATE) {
                cnt++;
            } else {
                cnt = FRAME_RATE;
            }
            
            float offset = 10f;
            float tempWidth = Screen.width/3f;
            float width;
            float height;
            // MenuA is loaded in Start, which Unity runs before the first Update, so its size is
            // already available here.
            float ratio = (float)MenuA.width / (float)MenuA.height;
            
            // 버튼이 3개일 경우 (31~50번)와 4개일 경우(31~50번 이외) 영역을 다르게 설정함
            if (scriptNum == 31 || scriptNum == 32 || scriptNum == 33 || scriptNum == 34 || scriptNum == 35 || scriptNum == 36 || scriptNum == 37 || scriptNum == 38 || scriptNum == 39 || scriptNum == 40
                || scriptNum == 41 || scriptNum == 42 || scriptNum == 43 || scriptNum == 44 || scriptNum == 45 || scriptNum == 46 || scriptNum == 47 || scriptNum == 48 || scriptNum == 49 || scriptNum == 50) {
                // Three-button bar for content 31 to 50. For example, with Screen.width 1000 this
                // gives 270 + 40 = 310. The four-button bar below gives 360 + 50 = 410.
                width = Screen.width * 0.09f * 3 + offset * 4;
            }
            else
            {
                width = Screen.width * 0.09f * 4 + offset * 5;
            }
           
            // 메뉴바 버튼
            height = tempWidth * 0.27f;
            // cnt climbs from 0 to FRAME_RATE (10) over ten Update calls, so the bar slides in
            // from the right edge. With width 410 and cnt 5, posX = Screen.width - 205.
            float posX = Screen.width - width * cnt / FRAME_RATE;
            float posY = Screen.height - height - offset;
            float itemOffSet = tempWidth * 0.27f + offset;
            MenubarRect = new Rect(posX, posY, width, height);

            // 메뉴 버튼
            width = height * ratio;
            posX = Screen.width - width - MenubarRect.width * cnt / FRAME_RATE;
            MenuRect = new Rect(posX, posY, width, height);

            // 메뉴바를 선택하였을 때 메뉴바 내에서의 버튼 위치
            width = Screen.width * 0.09f;
            height = width;

            // At cnt = FRAME_RATE the two MenubarRect.width terms cancel and the buttons sit at
            // their final place. At cnt 0 they are shifted right by the full bar width, off
            // screen.
            posX = Screen.width - width - offset + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            posY = Screen.height - height - offset;
            CameraRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 2 - (offset * 2) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            EventRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 3 - (offset * 3) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            RoarRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 4 - (offset * 4) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            EatRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 5 - (offset * 5) + MenubarRect.width - MenubarRect.width * cnt / FRAME_RATE;
            WalkRect = new Rect(posX, posY, width, height);

        // menu_open 이 false일 경우 기본적으로 보여지는 버튼(
        } else {
            if (cnt < FRAME_RATE) {
                cnt++;
            } else {
                cnt = FRAME_RATE;
            }
            
            float offset = 10f;
            float ratio = (float)MenuA.width / (float)MenuA.height;
            
            // 메뉴바 영역 지정
            float width = Screen.width * 0.09f * 4 + offset * 5;											// 메뉴 버튼의 가로 길이
            float height = Screen.width * 0.09f;															// 메뉴 버튼의 세로 길이
            // The mirror of the open branch. At cnt 0 the bar is fully visible, and at cnt 10 it
            // has slid off the right edge.
            float posX = Screen.width - width + width * cnt / FRAME_RATE;									// 메뉴 바 버튼의 x 좌표
            float posY = Screen.height - height - offset;
            MenubarRect = new Rect(posX, posY, width, height);

            // 메인 버튼 영역 지정
            height = Screen.width * 0.09f;
            width = height * (float)MenuA.width/(float)MenuA.height;
            posX = Screen.width - MenubarRect.width - width + MenubarRect.width * cnt / FRAME_RATE;
            posY = Screen.height - height - offset;
            MenuRect = new Rect(posX, posY, width, height);

            // 메뉴바를 선택하였을 때 메뉴바 내에서의 버튼 위치
            width = Screen.width * 0.09f;
            height = width;

            posX = Screen.width - width - offset + MenubarRect.width * cnt / FRAME_RATE;
            posY = Screen.height - height - offset;
            CameraRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 2 - (offset * 2) + MenubarRect.width * cnt / FRAME_RATE;
            EventRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 3 - (offset * 3) + MenubarRect.width * cnt / FRAME_RATE;
            RoarRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 4 - (offset * 4) + MenubarRect.width * cnt / FRAME_RATE;
            EatRect = new Rect(posX, posY, width, height);

            posX = Screen.width - width * 5 - (offset * 5) + MenubarRect.width * cnt / FRAME_RATE;
            WalkRect = new Rect(posX, posY, width, height);
        }
	}

	// AR Object Control
	// GUI 제어 : 버튼 출력 및 처리 담당
	public void OnGUI()
	{
        // If several targets match scriptNum, the last one in the array becomes Target.
        if (IsTracking())
        {
            for (int i = 0; i < Targets.Length; i++)
            {
                script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
                if (scriptNum == script_ContentId.ContentID)
                {
                    Target = Targets[i];
                }
            }
        }

        

		// 보여지는 컨텐츠가 도움말 이벤트 영역에 있는지(도움말 배경화면이 존재하면 버튼들이 보여지지 않음을 처리하기 위한 판단내용) 추출
		GameObject obj_Help = GameObject.FindGameObjectWithTag("GUI_event");
		Help_ExitScript script_Help = obj_Help.GetComponent<Help_ExitScript>();

		// p2 : 보여지는 화면이 도움말 영역이 아니면 버튼을 그림
		if (!script_Help.help_onclick && !photo_Show && !OceanMap && !profile) {
			makeButtons();
		}

		// F-3 : help 배경화면이 비활성화 되는 순간에만 GUI 버튼들을 생성함
		if (!script_Help.help_onclick) { 
			if (photo_Show) {
				GUI.Label(PhotoBackRect, "", PhotoBackStyle);
				GUI.Label(PhotoBoxRect, "", PhotoBoxStyle);
				if (GUI.Button(CloseRect, "", CloseStyle)) { 
					transform.audio.clip = clickSound;
					transform.audio.Play();
					
					// Frees the capture textures. A new pair is created on every capture.
					Destroy (renderTex);
					Destroy (photoTex);
					photo_Onclick = false;
					photo_Show = false;
					walk = true;
					walk_onClick = true;
					eat_1 = false;
					roar = false;
					onclick = true;
					
				}
				
				// p2 : 현재 촬영한 이미지를 휴대폰 메모리에 저장, 도구바가 돌아온 상황을 표현함
				if (GUI.Button (PhotoSaveRect, "", PhotoSaveStyle)) {
					transform.audio.clip = clickSound;
					transform.audio.Play();
					
					// The file must exist on disk before MediaScanner asks Android to index it and
					// before PhotoShare hands out its URI.
					File.WriteAllBytes ((PHOTO_PATH + photoName + ".png"), photoByte);
					
					StartCoroutine (MediaScanner ());
					photosave_Onclick = true;
				}
				
				// p2 : 현재 촬영한 이미지를 공유, 도구바가 돌아온 상황을 표현함
				if (GUI.Button (PhotoShareRect, "", PhotoShareStyle)) {
					transform.audio.clip = clickSound;
					transform.audio.Play();
					
					// Share writes the file itself, so sharing works even if Save was never
					// pressed.
					File.WriteAllBytes ((PHOTO_PATH + photoName + ".png"), photoByte);
					
					StartCoroutine (MediaScanner ());
					PhotoShare ();
				}
				
				if (photosave_Onclick) {
					// saveCnt grows on every OnGUI event, and OnGUI can run more than once per
					// frame. The saved badge therefore shows for up to about 3 seconds of
					// accumulated deltaTime, then photosave_Onclick resets it.
					if (saveCnt <= 3) {
						saveCnt += Time.deltaTime;
						GUI.Label (PhotoSavedRect, "", PhotoSavedStyle);
					} else {
						photosave_Onclick = false;
					}
				} else {
					// Resetting here lets the next Save show the badge for its full time again.
					saveCnt = 0;
				}
			}
			
			if (photoState == 1) {
				GUI.Label (PhotoCaptureRect, "", PhotoCaptureStyle);
			}
		}
	}

	
	// 메뉴 버튼 생성 
	public void makeButtons()
	{
   
        // 조이스틱 객체
        GameObject obj02 = GameObject.FindGameObjectWithTag("JoyStick");
        JoyStickScript script = obj02.GetComponent<JoyStickScript>();
		
		// 현재 인식된 컨텐츠 있는지 유무 (타겟 이미지 있어?)
		if (IsTracking ()) { 
			
			// 현재 타겟 이미지가 출력되고 있지 않다면 : 전 화면의 버튼 이벤트를 초 기화 해줌
			if (!bContent) {
				// bContent makes this reset run only once per new sighting. When the same card
				// returns, walk keeps its value. A different card clears every action flag.
				if (preNum != scriptNum) {
					walk = false;
					eat_1 = false;
					roar = false;
					onclick = false;
					walk_onClick = false;
					preNum = scriptNum;
				} else {
					eat_1 = false;
					roar = false;
					onclick = false;
					walk_onClick = false;
				}
				bContent = true;
			}

			// 메뉴바 배경
			GUI.Label(MenubarRect, "", MenubarStyle);
			
			if (scriptNum == 1 || scriptNum == 2 || scriptNum == 3 || scriptNum == 4 || scriptNum == 5 || scriptNum == 6 || scriptNum == 7 || scriptNum == 8
                || scriptNum == 9 || scriptNum == 10 || scriptNum == 11 || scriptNum == 12 || scriptNum == 13 || scriptNum == 14 || scriptNum == 15) {
				
				// Content 1 to 15 starts walking automatically, once per sighting.
				if(!walk_onClick){
					walk = true;
					walk_onClick = true;					
				}
						
				// The map button uses the roar slot and roar flag. Setting OceanMap hides the
				// buttons and shows BackObj below.
				if(GUI.Button(RoarRect, "", OceanMapStyle))
				{
					eat_1 = false;
					roar = true;
					onclick = true;
					transform.audio.Play();
					OceanMap = true;
					transform.audio.Play();
				}
                    // The eat button is only drawn for content 1 to 15, because InitValue is
                    // called only inside this branch.
                    InitValue();
			}	

			if(GUI.Button(EventRect, "", EventStyle))
			{
				transform.audio.Play();
				profile = true;
			}
		
		
			// p1 : 카메라 버튼 처리
			if (GUI.Button (CameraRect, "", CameraStyle)) {
					transform.audio.clip = shutterSound;
					transform.audio.Play();
						
					photoState = 1;
						
					StartCoroutine (CapturePhoto ());
						
					photo_Onclick = true;
					photo_Show = true;
				}
				
				// F-2 : 메뉴 바 버튼 처리
				if(GUI.Button(MenuRect, "", MenuStyle)) { 
					if (!menu_open) {
						// Resetting cnt restarts the slide animation in whichever direction
						// menu_open now points.
						cnt = 0;
						menu_open = true;	
					}else{
						cnt = 0;
						menu_open = false;	
					}
					transform.audio.Play();
				}
			
				// F-2 : 메뉴 버튼의 상태를 판단함(컨텐츠가 스캔이 되면 메뉴 버튼이 보이지 않도록 처리)
				if (!menu_open) {
					MenuStyle.normal.background = MenuA;
				} else {
					MenuStyle.normal.background = MenuD;
				}
			
				// 스캔 애니메이션 없음/비활성화/보이지 않는 것으로 판단
				if (SacnObj.transform.animation.IsPlaying ("ani01")) {
					SacnObj.transform.animation.Stop ();
					// 스캔 애니메이션 종료
					SetRenderControl (false);
				}
            
            // 지도나 프로필이 열려 있을 때만 배경을 활성화
            if(OceanMap || profile)
            {
                BackObj.SetActive(true);
            }
            else
            {
                BackObj.SetActive(false);
            }
				
			}else{
				// 인식하지 못한 상태 처리
				// 스캔 애니메이션이 재생되고 있지 않다면
				if(!SacnObj.transform.animation.IsPlaying("ani01"))
				{
					// 컨텐츠 스캔 상태로 애니메이션을 재생시킴
					SacnObj.transform.animation.Play("ani01");
					SetRenderControl(true);
				}

                // Losing the card reopens the menu, so the bar is shown again on the next
                // sighting.
                menu_open = true;
				
				// Clearing bContent lets the reset block above run again when a card is next seen.
				bContent = false;				
				
				eat_1 = false;
				roar = false;
			}

	}

	// P1 : 사진 저장 및 공유를 하기 위해서 필요한 함수들
	IEnumerator MediaScanner ()
	{
		AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass classUri = new AndroidJavaClass ("android.net.Uri");
		// This broadcast asks the media scanner to index the saved file so it appears in the
		// gallery.
		AndroidJavaObject objIntent = new AndroidJavaObject ("android.content.Intent", new object[]{
			"android.intent.action.MEDIA_SCANNER_SCAN_FILE",
			classUri.CallStatic<AndroidJavaObject> ("parse", PHOTO_FILE_PATH + photoName + ".png")
		});
		objActivity.Call ("sendBroadcast", objIntent);
		yield return new WaitForSeconds (0.5f);
	}

	// P1 : 저장 및 공유를 위한 함수
	void PhotoShare()
	{
		AndroidJavaClass classIntent = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject objIntent = new AndroidJavaObject ("android.content.Intent");
		// A send intent carrying the file URI as its stream with type image/png, which opens the
		// system share chooser.
		objIntent.Call<AndroidJavaObject> ("setAction", classIntent.GetStatic<string> ("ACTION_SEND"));
		AndroidJavaClass classUri = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject objURI = classUri.CallStatic<AndroidJavaObject> ("parse", PHOTO_FILE_PATH + photoName + ".png");
		objIntent.Call<AndroidJavaObject> ("putExtra", classIntent.GetStatic<string> ("EXTRA_STREAM"), objURI);
		objIntent.Call<AndroidJavaObject> ("setType", "image/png");
		AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		objActivity.Call ("startActivity", objIntent);
	}

	// P1 : 현재 화면을 렌더 텍스쳐로 촬영하여 PNG 데이터로 변환함
	IEnumerator CapturePhoto() {
		// Waits until the frame has finished rendering, so the camera render and ReadPixels below
		// see a complete frame.
		yield return new WaitForEndOfFrame ();

		// 저장될 파일명을 현재 시간으로 정의
		photoName = "/" + DateTime.Now.ToString ("yyyyMMdd_HHmmss");

		// The size matches the screen so that ReadPixels below can copy the whole render one to
		// one. The texture is destroyed when the viewer's close button is pressed.
		renderTex = new RenderTexture(Screen.width, Screen.height, 24);

		// Clears only bit 5 (value 32), so layer 5 is left out of the photo. In two's complement,
		// -33 is every bit set except that one. Line 733 sets the bit again after the render.
		photoCam.cullingMask = -33;
		photoCam.targetTexture = renderTex;

		photoCam.Render ();
		// ReadPixels reads from the active render texture. It must point at renderTex here and be
		// set back to null afterwards, or later rendering keeps reading from or drawing into it.
		RenderTexture.active = renderTex;
			
		photoTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		photoTex.ReadPixels (new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		RenderTexture.active = null;
			
		photoCam.targetTexture = null;
		photoCam.cullingMask |= 32; 
			
		photoTex.Apply (); 

		PhotoBoxStyle.normal.background = photoTex;

		// Back to 0 hides the capture label that OnGUI draws while photoState is 1.
		photoState = 0;
			
		// The PNG bytes are kept so that Save and Share can both write the same image later
		// without capturing again.
		photoByte = photoTex.EncodeToPNG();
	}

	// 1. 타겟 이미지가 탐지되었는지
	bool IsTracking()
	{
		// As a side effect, this sets scriptNum to the pageID of the first target that reports a
		// marker.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Target" );

		foreach (GameObject obj in objs)
		{
			DefaultTrackableEventHandler script_state = obj.GetComponentInChildren<DefaultTrackableEventHandler>();
			if (script_state.markerfindFlag)
			{
				// 공룡 스크립트 넘버값도.
				scriptNum = script_state.pageID;
				return true;
			}
		}
		return false;
	}

	// p1 : GUI 를 이용한 입력 이벤트 처리함수
	void InitValue()
	{
		if (GUI.Button(EatRect, "", EatStyle))
		{
			eat_1 = true;
			roar = false;
			onclick = true;
		    transform.audio.Play();					
		}	
	}


	// 스캔 화면의 Renderer 를 모두 출력할 것인지에 대한 여부
	void SetRenderControl(bool flag)
	{
		Renderer[] renderers = SacnObj.transform.GetComponentsInChildren<Renderer>();
		foreach (Renderer rendererComponent in renderers)
		{
			rendererComponent.enabled = flag;
		}
	}

    //// Using Detection Function

    // 컨텐츠 체크, 타겟 function : 선적용! 가장 위에서 사용함
    public bool GetTrackerState()
	{
		// Uses objs cached in Start, unlike IsTracking, which searches again on every call.
		foreach (GameObject obj in objs)
		{
			DefaultTrackableEventHandler script_state = obj.GetComponentInChildren<DefaultTrackableEventHandler>();
			if (script_state.markerfindFlag)
			{
				scriptNum = script_state.pageID;
				return true;
			}
		}
		return false;
	}
}
