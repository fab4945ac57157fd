using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// Registers with the card's trackable on its object and keeps the card's state for the other
	/// scripts: pageID is the card's number, markerfindFlag is true while the card is tracked, and
	/// Lost_Flag is true once a card that was found has been lost.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour {
		public int pageID;
		public bool markerfindFlag = false;
		public bool Lost_Flag = false;

		private TrackableBehaviour mTrackableBehaviour;

		// Use this for initialization
		void Start () {
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if(mTrackableBehaviour != null) {
				mTrackableBehaviour.RegisterHandler(OnTrackableStateChanged);
			}
		}

		void OnTrackableStateChanged(bool tracked) {
			if(tracked) {
				markerfindFlag = true;
				Lost_Flag = false;
			}
			else {
				if(markerfindFlag) {
					Lost_Flag = true;
				}
				markerfindFlag = false;
			}
		}
	}
}
