using UnityEngine;
using Vuforia;

/// <summary>
/// Mirrors CheckMarkerScript's show and hide, but keeps the last found content visible while the
/// map or profile is open.
/// </summary>
public class CheckProfileScript : MonoBehaviour {
	
	public GameObject	[] Contents;
	int maxContents = 15;
	public int scriptNum;
	
	CheckMarkerScript		checkMarkerScript;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
				GameObject[] targets;
				targets = GameObject.FindGameObjectsWithTag("Target");			//Get Content objects
		
				// As in CheckMarkerScript, the first found target wins, and scriptNum keeps its
				// old value when no marker is found.
				foreach(GameObject target in targets) {
					//Detect Contents
					DefaultTrackableEventHandler TargetEvents = target.GetComponentInChildren<DefaultTrackableEventHandler>();
			
					//Found Marker
					if(TargetEvents.markerfindFlag) { 
						//Displaying Contents. PageID to Content ID convert
						scriptNum = TargetEvents.pageID;
						break;
					}
				}
		
		GameObject baseObject = GameObject.FindGameObjectWithTag("GUI_base");
		
		BasebuttonScript baseScript =  baseObject.GetComponent<BasebuttonScript>();
		
		if(baseScript.OceanMap || baseScript.profile){		
				SetRenderControl(true);
		}else{
				SetRenderControl(false);
		}
	}
	
	// 입력 받은 bool Flag로 표식 컨텐츠 표출 제어 or Scenes on and off
	private void SetRenderControl(bool flag) {
		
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
			} else { 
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
		// Until a card has been found scriptNum is 0, and no content is shown.
		if(flag && scriptNum > 0) {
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
