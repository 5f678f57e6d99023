/*
 * Plays the idle clip on start and, while bIdlePlay stays true, copies BoxObject's local position
 * and rotation onto MainCamera every frame; setting bDestroy stops all updates.
 */
using UnityEngine;
	
public class OpeningPlayer : MonoBehaviour {
	public Animation AnimationComponent;
	public AnimationClip WalkClip;
	public AnimationClip IdleClip;
	public AnimationClip OpenDoorClip;

	public GameObject BoxObject;
	public Camera MainCamera;

	private bool bDestroy;
	public bool bIdlePlay;

	void Start() {
		// Play looks the clip up by name, so IdleClip must be one of AnimationComponent's clips.
		AnimationComponent.Play(IdleClip.name);
		bIdlePlay = true;
	}
	
	void OnDestroy() {
		WalkClip = null;
		IdleClip = null;
		OpenDoorClip= null;		
	}
	
	// Update is called once per frame
	void Update() {
		if ( bDestroy ) {
			return;
		}
		
		if ( bIdlePlay == true ) {
			MainCamera.transform.localPosition = BoxObject.transform.localPosition;
			MainCamera.transform.localRotation = BoxObject.transform.localRotation;
		}		
	}	
}
