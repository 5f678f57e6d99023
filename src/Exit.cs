/*
 * Prompt handlers: resume destroys this object, and exit quits the application.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	
	private void OnResumeClick()
	{
		GameObject.Destroy (this.gameObject);
	}
	
	private void OnExitClick()
	{
		Application.Quit();
	}
}
