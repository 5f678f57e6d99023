/*
 * Controls a drop box that falls in with an animation, can be collected once and disappears on its
 * own after a delay. Start finds the managers by object name, subscribes to game-end and item-use
 * events, stores the material type and starts the drop. The collider stays off until the drop clip
 * finishes, so the box can only be hit after landing. A normal hit awards one unit of the material
 * and removes the box; a grenade instead plays the cancel clip. Each removal path calls
 * ReleaseEvent before Destroy.
 */
using UnityEngine;

public class GambleBoxAnimation : MonoBehaviour 
{
    public Collider MonsterCollider;

    public Animation AnimationComponent;
    public AnimationClip DropClip;
    public AnimationClip CancelClip;

    public AudioSource audioSource;     //몬스터 사운드, 몬스터별로 가지고 있음
    public AudioClip DropBoxSoundClip;


    private MainRoot MainRootScript;
    private GambleManager gambleManagerScript;
    private PlayerManager PlayerScript;
    private GameOptionManager OptionManagerScript;
    private UIMainGame UIMainGameScript;
    private ClientUserDataScript ClientDataScript;
    private WeaponItemDataScript WeaponDataScript;

    private bool bDestroy;
    /// <summary>
    /// Seconds the box stays alive; counts down only in the main game scene.
    /// </summary>
    public float fDestroyDealyTime = 8.0f;

    public int BoxType = 0;

    /// <summary>
    /// Set just before the box destroys itself on collection; Update clears it once the cancel clip
    /// is not playing.
    /// </summary>
    private bool bCancelAni = false;
    
    //멤버변수 캡슐화
    //materialType의 접근한정자를 프로퍼티로 변경
    private int nMaterialType; // 벽돌 경화제,  윤기제, 조명제 가 될 수 있다.
    /// <summary>
    /// The backing field holds the value XORed with MainRoot's KeyCode, and the getter XORs again
    /// to return it; e.g. setting 3 stores 3^k and reads back 3 as long as KeyCode is the same k
    /// both times.
    /// </summary>
    public int MaterialType
    {
        get
        {
            int nReturnType = nMaterialType ^ MainRootScript.KeyCode; //반환하는직접 키코드를 이용하여 파생
            return nReturnType;
        }
        set
        {
            nMaterialType = value ^ MainRootScript.KeyCode; //셋하기 전에 계산
        }
    }

    void Start() {

        GameObject MainRootObj = GameObject.Find("MainRoot");
        MainRootScript = MainRootObj.GetComponent<MainRoot>();

        GameObject GambleManager = GameObject.Find("GambleProbDataSettings");
        gambleManagerScript = GambleManager.GetComponent<GambleManager>();

        GameObject HeroWeaponDataSettings = GameObject.Find("HeroWeaponDataSettings");
        WeaponDataScript = HeroWeaponDataSettings.GetComponent<WeaponItemDataScript>();
        
        GameObject RenderObj = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = RenderObj.GetComponent<GameOptionManager>();

        GameObject ClientObj = GameObject.Find("ClientUserData");
        ClientDataScript = ClientObj.GetComponent<ClientUserDataScript>();

        GameObject UIObj = GameObject.Find("MainGameGUI");
        UIMainGameScript = UIObj.GetComponent<UIMainGame>();

        GameObject PlayerObj = GameObject.Find("Player");
        PlayerScript = PlayerObj.GetComponent<PlayerManager>();

        PlayerScript.ActiveGameItemUseEventChanged += new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
        MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);

        // MainRootScript must already be found above, since the property setter reads its KeyCode.
        SetMaterialType(BoxType);
        DropPlay();
    }

    void Awake() {
          
    }

    /// <summary>
    /// Unsubscribes both handlers; each removal path must call this before Destroy.
    /// </summary>
    public void ReleaseEvent()
    {
        PlayerScript.ActiveGameItemUseEventChanged -= new PlayerManager.ItemUseEventHandler(Instance_ActiveGameItemUseEventChanged);
        MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
    }


    private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        if (reason == MainRoot.MainGameEventChangeReason.Quit ||
            reason == MainRoot.MainGameEventChangeReason.Success)
        {
            if (gameObject != null)
            {
                ReleaseEvent();
                Destroy(gameObject);
            }
        }
    }

    //아이템 사용읽어주기 - 수류탄사용시 모든박스박스 한꺼번에 펑펑
    private void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {
        // A grenade use reaches every subscribed box at once, so all of them play the cancel clip
        // together.
        if (reason == PlayerManager.GameItemUseEventReason.GrenadeUse)
        {
            HitPlay(true);
        }
    }

    public void SetMaterialType(int nType)
    {
        MaterialType = nType;
    }

    void Update() {
        //애니메이션 모두 끝난후 켜줌.
        if (MonsterCollider.enabled == false)
        {
            // Re-enables hits only after the drop clip has stopped playing.
            if (AnimationComponent.IsPlaying(DropClip.name) == false)
            {
                MonsterCollider.enabled = true;
            }
        }

        if (bCancelAni == true)
        {
            if (AnimationComponent.IsPlaying(CancelClip.name) == false)
            {
                bCancelAni = false;
            }
        }


        if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene)
        {
            if (bDestroy == false)
            {
                // With the default 8, the box removes itself about eight seconds into the main
                // game scene.
                fDestroyDealyTime -= Time.smoothDeltaTime;
                if (fDestroyDealyTime <= 0.0f)
                {
                    if (gameObject != null)
                    {
                        bDestroy = true;
                        ReleaseEvent();
                        Destroy(gameObject);
                    }
                }
            }
        }
    }

    //Drop 시작
    public void DropPlay()
    {
        DropBoxItemSound();

        // DropPlay turns the collider off so the box cannot be collected mid-fall.
        MonsterCollider.enabled = false;

        AnimationComponent.Play(DropClip.name);
    }

    //HIT 시작
    public void HitPlay(bool bGrenade)
    {
        // The bCancelAni check blocks a second collection while the flag is set.
        if (bCancelAni == false)
        {
            // The grenade path plays the cancel clip and sound but neither awards material nor
            // destroys the box; the timer still removes it later.
            if(bGrenade == true)
            {
                 DropBoxItemSound();

                 AnimationComponent.Play(CancelClip.name);
            }
            else
            {
                
                //획득
                GameObject GuiSobj = GameObject.Find("GUISound");
                GUISound GuiSdata = GuiSobj.GetComponent<GUISound>();
                GuiSdata.ItemGetSound();

                bCancelAni = true;

                // Material types are stored 1-based, so type 1 maps to list index 0; MaterialType
                // must be at least 1.
                int nMType = MaterialType - 1;
                ClientDataScript.AddEarnMaterial(WeaponDataScript.EditorWeaponMaterialDataList[nMType].MaterialID, 1);

                // Unsubscribes before destroying so no later event reaches a destroyed box.
                ReleaseEvent();
                Destroy(gameObject);
            }
        }
    }
    public void DropBoxItemSound()
    {
        if (OptionManagerScript.FX_Play == true)
        {
            audioSource.clip = DropBoxSoundClip;
            audioSource.Play();
        }
    }
}
