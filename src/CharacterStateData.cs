/*
 * Holds per-hero shop and upgrade data. Every int property stores its value XOR-ed with
 * MainRootScript.KeyCode in a private field and XORs it again on read, so a value written as v
 * reads back as v only while the same KeyCode is in effect, and MainRootScript must be assigned
 * before any property is used. CharacDamage, CharacHealth and CharacStamina each hold one upgrade
 * step, and CharacterStateData points to arrays of them. The [Serializable] classes below carry
 * the same fields as plain ints, and EditorCharacterStateData sizes each step array at 25.
 */
using System;

public class CharacDamage
{
	//Decrypt
	public MainRoot MainRootScript;
	
	/// <summary>
	/// Holds DamageValue ^ KeyCode, never the plain value, so reading the field directly gives a
	/// masked number.
	/// </summary>
	private int nDamageValue;
	public int DamageValue
	{
		get
		{
			// XOR is its own inverse: storing v leaves v ^ k in the field, and (v ^ k) ^ k gives
			// back v for any key k.
			int value = nDamageValue ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nDamageValue = value ^ MainRootScript.KeyCode;
		}
	}
	
	/// <summary>
	/// A plain bool, not masked like the int properties.
	/// </summary>
	public bool CashUpgrade;
	
	private int nDamageNeedGold;
	public int DamageNeedGold
	{
		get
		{
			int value = nDamageNeedGold ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nDamageNeedGold = value ^ MainRootScript.KeyCode;
		}
	}
}

/// <summary>
/// Uses the same masking scheme as CharacDamage, for one health upgrade step.
/// </summary>
public class CharacHealth
{
	//Decrypt
	public MainRoot MainRootScript;
	
	private int nHealthValue;
	public int HealthValue
	{
		get
		{
			int value = nHealthValue ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nHealthValue = value ^ MainRootScript.KeyCode;
		}
	}
	
	public bool CashUpgrade;
	
	private int nHealthNeedGold;
	public int HealthNeedGold
	{
		get
		{
			int value = nHealthNeedGold ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nHealthNeedGold = value ^ MainRootScript.KeyCode;
		}
	}
}

public class CharacStamina
{
	//Decrypt
	public MainRoot MainRootScript;
	
	private int nStaminaValue;
	public int StaminaValue
	{
		get
		{
			int value = nStaminaValue ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nStaminaValue = value ^ MainRootScript.KeyCode;
		}
	}
	
	public bool CashUpgrade;
	
	private int nStaminaNeedGold;
	public int StaminaNeedGold
	{
		get
		{
			int value = nStaminaNeedGold ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nStaminaNeedGold = value ^ MainRootScript.KeyCode;
		}
	}
}

/// <summary>
/// The purchase fields, CharacNeedCash, CharacNeedGold and the three levels all follow the same
/// pattern of storing masked and reading unmasked; HeroName and TextureName stay plain strings.
/// </summary>
public class CharacterStateData
{
	//Decrypt
	public MainRoot MainRootScript;
	//-----------------------------------
	
	public string HeroName;
	public string TextureName;
	
	private int nCharacterPurchase;
	public int CharacterPurchase
	{
		get
		{
			int value = nCharacterPurchase ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nCharacterPurchase = value ^ MainRootScript.KeyCode;
		}
	}
	
	private int nPurchaseCondition;
	public int PurchaseCondition
	{
		get
		{
			int value = nPurchaseCondition ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nPurchaseCondition = value ^ MainRootScript.KeyCode;
		}
	}
	
	private int nCharacNeedCash;
	public int CharacNeedCash
	{
		get
		{
			int value = nCharacNeedCash ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nCharacNeedCash = value ^ MainRootScript.KeyCode;
		}
	}
	
	private int nCharacNeedGold;
	public int CharacNeedGold
	{
		get
		{
			int value = nCharacNeedGold ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nCharacNeedGold = value ^ MainRootScript.KeyCode;
		}
	}
	
	private int nDamageLevel;
	public int DamageLevel
	{
		get
		{
			int value = nDamageLevel ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nDamageLevel = value ^ MainRootScript.KeyCode;
		}
	}
	
	
	private int nHealthLevel;
	public int HealthLevel
	{
		get
		{
			int value = nHealthLevel ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nHealthLevel = value ^ MainRootScript.KeyCode;
		}
	}
	
	private int nStaminaLevel;
	public int StaminaLevel
	{
		get
		{
			int value = nStaminaLevel ^ MainRootScript.KeyCode;
			return value;
		}
		set
		{
			nStaminaLevel = value ^ MainRootScript.KeyCode;
		}
	}
	
	/// <summary>
	/// These arrays are left null here; each element's properties dereference its own
	/// MainRootScript, so that field must be set on every element before use.
	/// </summary>
	public CharacDamage[] stateDamage;
	public CharacHealth[] stateHealth;
	public CharacStamina[] stateStamina;
}

[Serializable]
public class Damage
{
	public int DamageValue;
	public bool CashUpgrade;
	public int DamageNeedGold;
}

[Serializable]
public class Health
{
	public int HealthValue;
	public bool CashUpgrade;
	public int HealthNeedGold;
}

[Serializable]
public class Stamina
{
	public int StaminaValue;
	public bool CashUpgrade;
	public int StaminaNeedGold;
}

[Serializable]
public class EditorCharacterStateData
{
	public string HeroName;
	public string TextureName;
	public int CharacNeedCash;
	public int CharacNeedGold;
	/// <summary>
	/// new Damage[25] creates 25 null slots, not 25 objects, so each element must be created before
	/// its fields are used.
	/// </summary>
	public Damage[] stateDamage = new Damage[25];
	public Health[] stateHealth = new Health[25];
	public Stamina[] stateStamina = new Stamina[25];
}
