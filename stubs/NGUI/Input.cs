// Stand-in for NGUI: UIInput and UIButtonMessage.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType
	{
		Standard = 0,
		Password = 2,
	}

	public enum Validation
	{
		None = 0,
		Username = 4,
	}

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public Validation validation = Validation.None;
	// Submit sends functionName to eventReceiver, or to this object when it is not set.
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	string mValue = "";

	// An empty value leaves the label as it is, showing whatever prompt the caller put there.
	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			if (label != null && !string.IsNullOrEmpty(mValue))
			{
				label.text = (inputType == InputType.Password) ? new string('*', mValue.Length) : mValue;
			}
		}
	}

	// What the keyboard's done key does; an input that is hidden or disabled can't be submitted.
	public void Submit()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		GameObject receiver = (eventReceiver != null) ? eventReceiver : gameObject;
		receiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
