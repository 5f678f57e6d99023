/*
 * Plays one-shot interface, monster and skill sounds through a single AudioSource, each play
 * method mapping to one enum member whose name, appended to Sound/GUISound/, is the Resources path
 * of its clip. Every play method first checks the FX_Play flag of the GameOptionManager found in
 * Start and does nothing when effects are off, so Start must have run before any call. Because all
 * methods share the one AudioSource, starting a sound replaces whatever clip was playing. None of
 * the methods set loop, so the AudioSource's own loop setting applies.
 */
using UnityEngine;

public class GUISound : MonoBehaviour {

    //Field
    private enum GUISoundNameList
    {
        //MainScene      
        Rock_Click = 0,         
        Rock_EquipClick,        

        //Maingame Menu
        Maingame_Button_Click,

        //ShopScene      
        ItemGet,                
        CancelSound,            
        GoldPurchase,           
        CrystalPurchase,        
        UpgradePurchase,        
        OpenGambleBox,          

        //Reward Popup
        GetRewardGold,          
        GetRewardCrystal,       

        //MercenaryScene   
        NewStamp,

        //Monster
        skeleton_smile,
        bossskeleton_smile,
        skeleton_die,

        //InGame Skill
        SkillCleanse,       // 정화 주문서
        SkillTimer,         // 시간 주문서
        SkillPotion,        // 체력 물약

        //Popup
        Star_1 = 18,
        Star_2,
        Star_3,
    }

    /// <summary>
    /// Enum names are appended to this folder, so renaming a member also changes which asset is
    /// loaded; for example, ItemGet loads Sound/GUISound/ItemGet.
    /// </summary>
    private const string strPath = "Sound/GUISound/";
    private GameOptionManager OptionManagerScript;
    public AudioSource audioSource;
    private AudioClip SoundClip;

    //Method
    private void Start()
    {
        // Find returns null if no active object has this name, and the GetComponent call then
        // throws, leaving OptionManagerScript null for later calls.
        GameObject GameOptionInfomationObject = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = GameOptionInfomationObject.GetComponent<GameOptionManager>();
    }

    public void PlayMainSceneGUIRockClickSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.Rock_Click);
        audioSource.Play();
    }

    public void PlayMainSceneGUIEquipClickSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.Rock_EquipClick);
        audioSource.Play();
    }

    public void PlayMainSceneGUIClickSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.Maingame_Button_Click);
        audioSource.Play();
    }

    public void ItemGetSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.ItemGet);
        audioSource.Play();
    }

    public void CancelSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.CancelSound);
        audioSource.Play();
    }

    public void GoldPurchaseSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.GoldPurchase);
        audioSource.Play();
    }

    public void CrystalPurchaseSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.CrystalPurchase);
        audioSource.Play();
    }

    public void UpgradePurchaseSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.UpgradePurchase);
        audioSource.Play();
    }

    public void OpenGambleBoxSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.OpenGambleBox);
        audioSource.Play();
    }

    public void GetRewardGoldSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.GetRewardGold);
        audioSource.Play();
    }

    public void GetRewardCrystalSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.GetRewardCrystal);
        audioSource.Play();
    }

    public void NewStampSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.NewStamp);
        audioSource.Play();
    }

    public void SkeletonSmileSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.skeleton_smile);
        audioSource.Play();
    }

    public void BossSkeletonSmileSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.bossskeleton_smile);
        audioSource.Play();
    }

    /// <summary>
    /// Loads the skeleton_die member; the enum has no separate boss die entry.
    /// </summary>
    public void BossSkeletonDieSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.skeleton_die);
        audioSource.Play();
    }

    public void ScoreStarSound(int nType)        //Popup Main 
    {
        if (!OptionManagerScript.FX_Play)
            return;

        // nType is an offset from Star_1: 0 loads Star_1, 1 gives 19, which is Star_2, and 2 gives
        // Star_3. Any other value casts to an enum value with no name, so ToString yields the
        // number, such as 21 for nType 3, and the load looks for a clip named 21.
        audioSource.clip = SetGUISoundClip((GUISoundNameList)((int)GUISoundNameList.Star_1 + nType));
        audioSource.Play();
    }

    public void SkillCleanseSound()     // 정화 주문서
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillCleanse);
        audioSource.Play();
    }

    public void SkillTimerSound()       // 시간 주문서
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillTimer);
        audioSource.Play();
    }

    public void SkillPotionSound()      // 체력 물약
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.clip = SetGUISoundClip(GUISoundNameList.SkillPotion);
        audioSource.Play();
    }

    private AudioClip SetGUISoundClip(GUISoundNameList SelectClipName)
    {
        // Loads from Resources on every call rather than reusing SoundClip; if no AudioClip exists
        // at the path, Resources.Load gives null, the caller assigns that, and Play produces no
        // sound.
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }    
}
