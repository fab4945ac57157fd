using UnityEngine;

public class Panel_Render : MonoBehaviour {

	GameObject Panel_obj;
	Canvas Panel_canvas;
	
	// Use this for initialization
	void Start () {
		Panel_obj = GameObject.FindGameObjectWithTag("CanvasPanel");
	
	}
	
	// Update is called once per frame
	void Update () {

		GameObject baseObject = GameObject.FindGameObjectWithTag("GUI_base");

		BasebuttonScript baseScript =  baseObject.GetComponent<BasebuttonScript>();

		// Runs every frame, so the CanvasPanel object's active state always follows the roar flag.
		if(baseScript.roar){
			Panel_obj.SetActive(true);

		}else{
			Panel_obj.SetActive(false);

		}

	}
}
