/*
 * Builds per-hero upgrade state at runtime from editor-set tables, then answers lookups for each
 * hero's current damage, health and stamina values and their gold costs. Release copies each
 * EditorCharacterState entry into a new CharacterStateData. It deep-copies the three per-level
 * tables and gives every created object the MainRoot component found on the "MainRoot" GameObject.
 * It clears purchase flags, sets every stat level to 1 and marks hero 0 as bought. The getters
 * index the copied tables by the hero's current level, so Release (run by Start) must finish
 * before any getter is called.
 */
using UnityEngine;

public class CharacterStateScript : MonoBehaviour
{
    /// <summary>
    /// Values run from MINE = 0 to AHS = 5, so Total is 6, the same as the length of both state
    /// arrays.
    /// </summary>
    public enum HeroNameList { MINE, STEPPER, AVENGER, DEFENDER, TANKER, AHS, Total };
    public enum WeaponCharacterType { TYPE_COWBOY = 5 };
    /// <summary>
    /// Runtime copy that the getters read; Release rebuilds every element it touches.
    /// </summary>
    public CharacterStateData[] CharacterState = new CharacterStateData[6];
    /// <summary>
    /// Source data that Release copies from and never writes to.
    /// </summary>
    public EditorCharacterStateData[] EditorCharacterState = new EditorCharacterStateData[6];
    //---------------------------------------------------------------
    // Use this for initialization
    //---------------------------------------------------------------
    void Start () {
        Release ();
    }

    public void Release()
    {
        // If no object named "MainRoot" exists, Find returns null and the next line throws.
        GameObject nObject = GameObject.Find ("MainRoot");
        MainRoot nScript = nObject.GetComponent<MainRoot> ();

        // The bound comes from the editor array, so it must not be longer than CharacterState (6),
        // or the writes go out of range.
        for (int i = 0; i < EditorCharacterState.Length; i++) {
            CharacterState [i] = new CharacterStateData ();
            CharacterState [i].MainRootScript = nScript;
            CharacterState [i].HeroName = EditorCharacterState[i].HeroName;
            CharacterState [i].CharacNeedCash = EditorCharacterState[i].CharacNeedCash;
            CharacterState [i].CharacNeedGold = EditorCharacterState[i].CharacNeedGold;
            // Reset to 0 here; only hero 0 is set to purchased after the loop.
            CharacterState [i].CharacterPurchase = 0;
            CharacterState [i].PurchaseCondition = 0;
            // Levels start at 1, so the getters read index 1 of each table and never index 0
            // unless a level is later lowered.
            CharacterState [i].DamageLevel = 1;
            CharacterState [i].HealthLevel = 1;
            CharacterState [i].StaminaLevel = 1;
        
            // New arrays sized from the editor tables, filled field by field, so later changes to
            // runtime entries leave the editor data alone.
            CharacterState [i].stateDamage = new CharacDamage[EditorCharacterState[i].stateDamage.Length];
            for (int j = 0; j < CharacterState[i].stateDamage.Length; j++) {
                CharacterState [i].stateDamage [j] = new CharacDamage ();
                CharacterState [i].stateDamage [j].MainRootScript = nScript;
                CharacterState [i].stateDamage [j].DamageValue = EditorCharacterState[i].stateDamage [j].DamageValue;
                CharacterState [i].stateDamage [j].CashUpgrade = EditorCharacterState[i].stateDamage [j].CashUpgrade;
                CharacterState [i].stateDamage [j].DamageNeedGold = EditorCharacterState[i].stateDamage [j].DamageNeedGold;
            }

            CharacterState [i].stateHealth = new CharacHealth[EditorCharacterState[i].stateHealth.Length];
            for (int j = 0; j < CharacterState[i].stateHealth.Length; j++) {
                CharacterState [i].stateHealth [j] = new CharacHealth ();
                CharacterState [i].stateHealth [j].MainRootScript = nScript;
                CharacterState [i].stateHealth [j].HealthValue = EditorCharacterState[i].stateHealth [j].HealthValue;
                CharacterState [i].stateHealth [j].CashUpgrade = EditorCharacterState[i].stateHealth [j].CashUpgrade;
                CharacterState [i].stateHealth [j].HealthNeedGold = EditorCharacterState[i].stateHealth [j].HealthNeedGold;
            }

            CharacterState [i].stateStamina = new CharacStamina[EditorCharacterState[i].stateStamina.Length];
            for (int j = 0; j < CharacterState[i].stateStamina.Length; j++) {
                CharacterState [i].stateStamina [j] = new CharacStamina ();
                CharacterState [i].stateStamina [j].MainRootScript = nScript;
                CharacterState [i].stateStamina [j].StaminaValue = EditorCharacterState[i].stateStamina [j].StaminaValue;
                CharacterState [i].stateStamina [j].CashUpgrade = EditorCharacterState[i].stateStamina [j].CashUpgrade;
                CharacterState [i].stateStamina [j].StaminaNeedGold = EditorCharacterState[i].stateStamina [j].StaminaNeedGold;
            }
        }
    // Runs after the loop and needs EditorCharacterState to have at least one entry; otherwise
    // element 0 is still null.
    CharacterState [0].CharacterPurchase = 1;

    }

    //---------------------------------------------------------------
    // 데미지 데이터 전달
    //---------------------------------------------------------------
    public int GetDamageValue(int nCharac)
    {
        // Example: with DamageLevel 1, this reads stateDamage[1]. The table needs at least level +
        // 1 entries, or this throws.
        int nDamgeValue = CharacterState [nCharac].stateDamage [CharacterState [nCharac].DamageLevel].DamageValue;

        return nDamgeValue;
    }

    public int GetDamageNeedGold(int nCharac)
    {
        int nGold = 0;

        // A positive cost is returned as is; zero or a negative value such as -5 gives 0.
        if (CharacterState [nCharac].stateDamage [CharacterState [nCharac].DamageLevel].DamageNeedGold > 0) {
            return CharacterState [nCharac].stateDamage [CharacterState [nCharac].DamageLevel].DamageNeedGold;
        }

        return nGold;
    }

    public int GetDamageLevel(int nCharac)
    {
        int DamageLevel = CharacterState [nCharac].DamageLevel;

        return DamageLevel;
    }

    //---------------------------------------------------------------
    // 체력 데이터 전달
    //---------------------------------------------------------------
    public int GetHealthValue(int nCharac)
    {
        // Uses the same level indexing as GetDamageValue: HealthLevel 2 reads stateHealth[2].
        int nHealthValue = CharacterState [nCharac].stateHealth [CharacterState [nCharac].HealthLevel].HealthValue;

        return nHealthValue;
    }

    public int GetHealthNeedGold(int nCharac)
    {
        int nGold = 0;

        // Like the damage cost, a non-positive HealthNeedGold comes back as 0.
        if (CharacterState [nCharac].stateHealth [CharacterState [nCharac].HealthLevel].HealthNeedGold > 0) {
            return CharacterState [nCharac].stateHealth [CharacterState [nCharac].HealthLevel].HealthNeedGold;
        }

        return nGold;
    }

    public int GetHealthLevel(int nCharac)
    {
        int HealthLevel = CharacterState [nCharac].HealthLevel;

        return HealthLevel;
    }

    //---------------------------------------------------------------
    // 스태미나 데이터 전달
    //---------------------------------------------------------------
    public int GetStaminaValue(int nCharac)
    {
        // StaminaLevel indexes stateStamina directly, so level 1 reads the second entry.
        int nStaminaValue = CharacterState [nCharac].stateStamina [CharacterState [nCharac].StaminaLevel].StaminaValue;

        return nStaminaValue;
    }

    public int GetStaminaNeedGold(int nCharac)
    {
        int nGold = 0;

        // A zero or negative StaminaNeedGold is reported as 0.
        if (CharacterState [nCharac].stateStamina [CharacterState [nCharac].StaminaLevel].StaminaNeedGold > 0) {
            return CharacterState [nCharac].stateStamina [CharacterState [nCharac].StaminaLevel].StaminaNeedGold;
        }

        return nGold;
    }

    public int GetStaminaLevel(int nCharac)
    {
        // Gives the stored level as is; it may not be a valid index into stateStamina.
        int StaminaLevel = CharacterState [nCharac].StaminaLevel;

        return StaminaLevel;
    }
}
