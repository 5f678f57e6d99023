using UnityEngine;

/// <summary>
/// The battle items on "GameItemDataSettings": their gold prices (designer data) and how many the
/// player holds. The held quantities are stored XORed with MainRootScript.KeyCode, as the other
/// user data is, so read and write them only through the properties.
/// </summary>
public class GameItemDataScript : MonoBehaviour
{
	private MainRoot	MainRootScript;

	public int	StartRushPrice;						//스타트 러쉬 가격
	public int	LeadGamePrice;						//리드 게임 가격
	public int	ShieldPrice;						//쉴드 가격
	public int	GrenadePrice;						//수류탄 가격
	public int	HealthPrice;						//회복 가격
	public int	StaminaPrice;						//스태미나 가격
	public int	RandomBoxPrice;						//망자의 유물함 가격

	/// <summary>
	/// The bonus drawn from the random box, as UIItemSelect.RandomBoxType; 0 is none. It lasts for
	/// one game.
	/// </summary>
	[HideInInspector]
	public int	RandomBoxType;

	private int	nStartRushQuantity = 0;
	private int	nLeadGameQuantity = 0;
	private int	nShieldQuantity = 0;
	private int	nGrenadeQuantity = 0;
	private int	nHealthQuantity = 0;

	void Awake()
	{
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
	}

	/// <summary>
	/// Runs after every Awake, so MainRoot's KeyCode is fixed before the masked zeros are stored.
	/// </summary>
	void Start()
	{
		StartRushQuantity = 0;
		LeadGameQuantity = 0;
		ShieldQuantity = 0;
		GrenadeQuantity = 0;
		HealthQuantity = 0;
	}

	public int StartRushQuantity
	{
		get
		{
			int	nRetVal = nStartRushQuantity ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nStartRushQuantity = (value ^ MainRootScript.KeyCode); }
	}
	public int LeadGameQuantity
	{
		get
		{
			int	nRetVal = nLeadGameQuantity ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nLeadGameQuantity = (value ^ MainRootScript.KeyCode); }
	}
	public int ShieldQuantity
	{
		get
		{
			int	nRetVal = nShieldQuantity ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nShieldQuantity = (value ^ MainRootScript.KeyCode); }
	}
	public int GrenadeQuantity
	{
		get
		{
			int	nRetVal = nGrenadeQuantity ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nGrenadeQuantity = (value ^ MainRootScript.KeyCode); }
	}
	public int HealthQuantity
	{
		get
		{
			int	nRetVal = nHealthQuantity ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nHealthQuantity = (value ^ MainRootScript.KeyCode); }
	}
}
