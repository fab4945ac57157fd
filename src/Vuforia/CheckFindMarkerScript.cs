using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// Clears the checkFindMarker entry of each target whose marker was lost.
	/// </summary>
	public class CheckFindMarkerScript : MonoBehaviour {
		public int Lost_Num = 0;
		public bool[] checkFindMarker = new bool[15];

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
			GameObject[] targets;
			targets = GameObject.FindGameObjectsWithTag("Target");			//Get Content objects
			
			foreach(GameObject target in targets) {
				//Detect Contents
				DefaultTrackableEventHandler TargetEvents = target.GetComponentInChildren<DefaultTrackableEventHandler>();
				//Lost Marker
				if(TargetEvents.Lost_Flag) { 
					
					Lost_Num = TargetEvents.pageID;
					// pageID is 1-based and must lie from 1 to 15 or the array index throws.
					checkFindMarker[Lost_Num-1] = false;
					
				}				
			}
		}
	}
}
