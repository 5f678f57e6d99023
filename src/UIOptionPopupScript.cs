using UnityEngine;

/// <summary>
/// Holds the option popup's resolution setting; None (0) is also the value written to the
/// settings file's Condition entry when the account is unregistered.
/// </summary>
public class UIOptionPopupScript : MonoBehaviour
{
	public enum AutoResolutionChange
	{
		None = 0
	}
}
