/*
 * Collects a user name and then a password through one input field, in two steps. OnEnable resets
 * to the name step. The first SetNickName call stores the name in client data and MainRoot, then
 * switches the field to password entry. The second call stores the password, flags MainRoot to
 * connect for the selected user, and deactivates the object, so the next enable starts over.
 */
using UnityEngine;

public class UINickName : MonoBehaviour {
	public UIInput I_NameLabel;
	
	public bool isID;
	public bool isPW;
	
	private ClientUserDataScript ClientDataScript;
	UIInput mInput = null;
	// Use this for initialization
	void Start () {
		GameObject ClientUserDataObject = GameObject.Find ("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
		mInput = GetComponent<UIInput>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		isID = false;
		I_NameLabel.value = string.Empty;
		I_NameLabel.label.text = "4~10 Please enter a username.";
		I_NameLabel.inputType = UIInput.InputType.Standard;
		I_NameLabel.validation = UIInput.Validation.Username;
	}
	
	void SetNickName()
	{
		if(!isID)
		{
			ClientDataScript.UniqueID = MainRoot.NickName = I_NameLabel.value;
			I_NameLabel.value = string.Empty;
			I_NameLabel.label.text = "4~8 Please enter a Password.";
			I_NameLabel.inputType = UIInput.InputType.Password;
			I_NameLabel.validation = UIInput.Validation.Username;
			isID = true;
		}
		else
		{
			MainRoot.Password = I_NameLabel.value;
			I_NameLabel.value = string.Empty;
			MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.SelectedUser;
			gameObject.SetActive(false);
		}
	}
}
