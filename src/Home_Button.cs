/*
 * Plays the click sound, then waits 0.2 seconds in a coroutine before loading the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class Home_Button : MonoBehaviour
{
	public void Home_Onclick()
	{
		audio.Play ();
		StartCoroutine(MoveToScene());
	}
	
	IEnumerator MoveToScene()
	{
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel("Menu");
	}
	
	void Start()
	{
		audio.loop = false;
		audio.Stop ();
	}
	
	void Update()
	{
		
	}
}
