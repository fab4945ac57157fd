/*
 * Keeps the menu object's "ani01" clip playing back and forth and casts a ray to find the object
 * under a click or touch.
 */
using UnityEngine;

public class Menu_Animation : MonoBehaviour 
{
	enum AniIndexPart
	{
		ANI_INDEX_WAIT,
	}
	
	private string LockState;
	
	private readonly string ANI_WAIT = "ani01";
		
	private int aniIndex;
	
	
	void Start () 
	{
		SetAnimationPlayMode();			// 애니메이션 WrapMode 설정
		aniIndex = 0;
	}
	
	void SetAnimationPlayMode()
	{	
		// PingPong plays the clip forward, then backward, without stopping.
		transform.animation[ANI_WAIT].wrapMode = WrapMode.PingPong;
	}
	
	void Update () 
	{
		Menu_Button MenuScript = GameObject.FindGameObjectWithTag("3D_main_start").GetComponent<Menu_Button>();
		
		if(Input.GetMouseButtonUp(0)  ||  Input.touchCount > 0  &&  Input.GetTouch (0).phase == TouchPhase.Began)  
		{
			if(GetClickObject() != null  &&  GetClickObject ().tag == "Start")																	// start 버튼을 누르면. 
			{
			}
		}
		
		switch(aniIndex)
		{
			case 0 :
			// Restarts the clip only if it is not playing, so a running clip is not reset every
			// frame.
			if(!transform.animation.IsPlaying(ANI_WAIT))
			{	
				transform.animation.Play(ANI_WAIT);
			}
			break;
		}
		
				
	}
	
	public void OnGUI()
	{
	}
	
	public void MakeGUI()
	{	
		
	}
	
	GameObject GetClickObject()
	{
		Ray ray;
		
		// A mouse release takes precedence. Otherwise the first touch is read, so a touch must
		// exist.
		if(Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		} 
		else
		{
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		}
		
		RaycastHit hit;
        if(Physics.Raycast(ray, out hit, Mathf.Infinity))
            return hit.transform.gameObject;
		
        return null;
	}
}
