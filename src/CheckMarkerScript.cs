using UnityEngine;
using Vuforia;

/// <summary>
/// Shows only the content whose marker is currently found and hides every other one, or hides all
/// while the map or profile is open.
/// </summary>
public class CheckMarkerScript : MonoBehaviour {
    public bool[] bStart = new bool[15];
	/// <summary>
	/// Holds the previously recognised marker number, used to detect a switch to a different
	/// marker.
	/// </summary>
	public int preScriptNum;						//이전 인식마커 Llama(10) -> Panda(5) 변경인식 감지			
	public GameObject      [] Contents;												//Contents	
		
	public bool markerfindFlag = false;
	public int  scriptNum;	
	public bool bShowContent = false;
	private int maxContents = 15;
	
	// Use this for initialization
	void Start () {	
		VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
	}	
	void OnVuforiaStarted()
	{
		
		
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}	
	void OnPaused(bool paused)
	{
		if (!paused) // resumed
		{
			// Set again autofocus mode when app is resumed
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
	}	
	// Update is called once per frame
	void Update () {
		//Default Mode
		GameObject baseObject = GameObject.FindGameObjectWithTag("GUI_base");		
		
		BasebuttonScript baseScript =  baseObject.GetComponent<BasebuttonScript>();
		
		if(GetTrackerState() == -1 || baseScript.OceanMap || baseScript.profile){		
			markerfindFlag = false;
			SetRenderControl(false);
		}
		else{	
			markerfindFlag = true;
			// The found content is shown only once bStart for it is set; nothing in this class
			// writes preScriptNum, so bStart is set only when the pageID equals it.
			if(bStart[scriptNum-1]){
				SetRenderControl(true);
			}
		}
	}
	/// <summary>
	/// Returns the pageID of the first target whose marker is found, or -1 when none is found, and
	/// also stores the result in scriptNum.
	/// </summary>
	private int GetTrackerState() {
		GameObject[] targets;
		
		targets = GameObject.FindGameObjectsWithTag("Target");			//Get Content objects
		
		foreach(GameObject target in targets) {
			//Detect Contents
			DefaultTrackableEventHandler TargetEvents = target.GetComponentInChildren<DefaultTrackableEventHandler>();
			
			//Found Marker
			if(TargetEvents.markerfindFlag) { 
				//Displaying Contents. PageID to Content ID convert
				scriptNum = TargetEvents.pageID;
				
				//Distinguish Current and Past Contents
				if(preScriptNum == scriptNum) { 
					bStart[scriptNum-1] = true; //same = setStart
				} else {
					bStart[scriptNum-1] = false;//diff = resetStart
				} 
				
				return scriptNum;
			}
		}			
		scriptNum = -1;
		return -1;
	}
	
	/// <summary>
	/// Contents must hold 15 entries, in pageID order, for index scriptNum-1 to match the marker.
	/// </summary>
	private void SetRenderControl(bool flag) {
		//Hide Contents
		for(int i=0; i<maxContents; i++) {
			Renderer[] MeshRenders = Contents[i].transform.GetComponentsInChildren<Renderer>();	
			Collider[] colliders = Contents[i].GetComponentsInChildren<Collider>();
			
			if(!flag) { 
				foreach(Renderer _2D_Mesh in MeshRenders) {
					_2D_Mesh.enabled = false;
				}
				foreach(Collider collider in colliders) {
					collider.enabled = false;
				}
			}
			else { 
				if(scriptNum != (i+1)) { 
					foreach(Renderer _2D_Mesh in MeshRenders) {
						_2D_Mesh.enabled = false;
					}	
					foreach(Collider collider in colliders) {
						collider.enabled = false;
					}
				}
			}
		}
		//Displaying Contents
		if(flag) {
			Renderer[] curMeshRenders = Contents[(scriptNum-1)].transform.GetComponentsInChildren<Renderer>();	
			Collider[] curcolliders   = Contents[(scriptNum-1)].GetComponentsInChildren<Collider>();
			foreach(Renderer _2D_Mesh in curMeshRenders) {
				_2D_Mesh.enabled = true;
			}
			foreach(Collider curcollider in curcolliders) {
				curcollider.enabled = true;
			}
			
		}			
	}
	//@Param 		int		ContentID
	//@Description		체크해야할 게임오브젝트ID를 넘긴다
	//@Return		bool	검출된 ID인지 여부를 리턴.
	public bool GetFoundContentID(int ContentID) {			
		 if(ContentID == scriptNum)		{
			return true;
		}						
		return false;
	}
}
