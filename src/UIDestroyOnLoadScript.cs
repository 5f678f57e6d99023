/*
 * Keeps the object carrying this component alive across scene loads.
 */
using UnityEngine;

public class UIDestroyOnLoadScript : MonoBehaviour {
	private void Start() {
		DontDestroyOnLoad(this);
	}
}
