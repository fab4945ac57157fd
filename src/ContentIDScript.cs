using UnityEngine;

/// <summary>
/// Holds a content number that other scripts can read.
/// </summary>
public class ContentIDScript : MonoBehaviour {
	public int ContentID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
