/*
 * Drives the main lobby screen. SetStartMenuPage looks up its widgets by name, fills the gold,
 * cash, level and experience readouts, the selected hero's stats and the mail badge, and spawns
 * the hero's idle model. MainSceneUpdate is meant to run once per frame; it is not Unity's Update,
 * so something must call it. It turns the model while it is dragged, swings it back to 180 degrees
 * after release, and steps the displayed gold and cash toward the stored totals. The upgrade
 * buttons check price and balance, record the chosen stat in enSelectedUpgrade and open a confirm
 * popup, and PurchaseUpgrade then charges for that stat and raises it.
 */
using UnityEngine;
using System;

/// <summary>
/// Start fills the script references. SetStartMenuPage fills the widget fields and
/// DestoryStartMenuPage clears them. Any method that touches a label or sprite without a null check
/// therefore needs SetStartMenuPage to have run first.
/// </summary>
public class UIStartMenu : UnityEngine.MonoBehaviour
{
    //PC_WaitHunter = 0      == 헌터
    //PC_WaitSoldier = 1     == 군인
    //PC_WaitExorcist = 2    == 퇴마사
    //PC_WaitAdventurer = 3  == 모험가
    //PC_WaitMartial = 4     == 무도가
    //PC_WaitCowboy = 5       == 카우보이
    enum CharacterWaitPrefabNameList
    {
        /// <summary>
        /// Each member's name is the prefab file name that SetOpenningHero loads, and its ordinal
        /// matches ClientDataScript.SelectedCharacter. Reordering or renaming a member changes
        /// which prefab a character index loads.
        /// </summary>
        PC_WaitHunter = 0,
        PC_WaitSoldier,
        PC_WaitExorcist,
        PC_WaitAdventurer,
        PC_WaitMartial,
        PC_WaitCowboy,
    }

    /// <summary>
    /// Path relative to a Resources folder. SetOpenningHero appends an enum name to it, so index 1
    /// loads "Prefabs/Player/PC_WaitSoldier".
    /// </summary>
    private const string strPath = "Prefabs/Player/";    // 프리팹 저장 폴더

    //--------------------------------------------
    // GameObject Scripts
    //--------------------------------------------
    private MainRoot MainRootScript;
    /// <summary>
    /// Together with MainRootScript above, these references are resolved once in Start by
    /// GameObject.Find. Every other method assumes they are already set.
    /// </summary>
    private GameGUIManager GUIManagerScript;
    private GameDataManager DataManagerScript;
    private ClientUserDataScript ClientDataScript;
    private WeaponItemDataScript WeaponDataScript;
    private CharacterStateScript CharacterState;
    private UserLevelDataScript LevelDataScript;
    /// <summary>
    /// The shop script is used only by OnHomeClick, to close its weapon popup. The mailbox script
    /// is read for the size of dicMailboxTableList to drive the mail badge.
    /// </summary>
    private UICharacShop UICharacShopScript;
    private UIMailbox UIMailboxScript;

    //--------------------------------------------
    // GameObject Objects
    //--------------------------------------------
    private GameObject MainBottomObject;
    /// <summary>
    /// BottomMenuObject is the one object here that gets moved. OpenCharacShopUI and OpenItemShopUI
    /// raise it to y = 50, and OnHomeClick lowers it to y = -50.
    /// </summary>
    private GameObject BottomMenuObject;
    private GameObject CashPurchaseObject;
    private GameObject CurrentExpObject;
    private GameObject GoldPurchaseObject;
    /// <summary>
    /// Parent of the idle hero model. Dragging rewrites its localRotation, so it must have been
    /// found by SetStartMenuPage before a drag or SetOpenningHero.
    /// </summary>
    private GameObject OpeningHeroRoot;
    /// <summary>
    /// The idle model spawned under OpeningHeroRoot. At most one is tracked: SetOpenningHero
    /// destroys the old one before spawning the next, and DestoryStartMenuPage destroys it on exit.
    /// </summary>
    private GameObject WaitCharacter;

    //--------------------------------------------
    // UILabel
    //--------------------------------------------
    private UILabel MainGoldLabel;
    private UILabel MainCashLabel;
    private UILabel MainLevelLabel;

    /// <summary>
    /// Ready and Start Game are toggled as a pair. After SetStartMenuPage exactly one of them is
    /// active with its collider enabled.
    /// </summary>
    private GameObject MainReadySprite;
    /// <summary>
    /// Background shared by the Ready and Start Game buttons. Both buttons' press and release
    /// handlers swap its sprite name.
    /// </summary>
    private UISprite MainReadyBackSprite;

    private GameObject MainStartGameSprite;

    /// <summary>
    /// The experience bar. Its fill is computed once, in SetStartMenuPage.
    /// </summary>
    private UISprite MainExpSprite;

    /// <summary>
    /// Stat level labels, each showing "Lv.n" or a red MAX.
    /// </summary>
    private UILabel MainAttackLevelLabel;
    private UILabel MainHealthLevelLabel;
    private UILabel MainStaminaLevelLabel;

    /// <summary>
    /// Stat bars whose fillAmount is set from the stat value in SetCurrentCharacter.
    /// </summary>
    private UISprite MainAttackLevelSprite;
    private UISprite MainHealthLevelSprite;
    private UISprite MainStaminaLevelSprite;

    private UISprite MainWeaponEquipSprite;
    private UILabel MainWeaponLevelLabel;

    private UILabel MainHeroSkillLabel;

    /// <summary>
    /// Mail badge background and count. Both are disabled when the mailbox is empty.
    /// </summary>
    private UISprite MainMailboxBackSprite;
    private UILabel MainMailboxCountLabel;

    //--------------------------------------------
    // Upgrade UI
    //--------------------------------------------
    private UISprite UpgradeDamageGoldSprite;
    /// <summary>
    /// For each stat there are three sprites. The Gold sprite is the currency icon (coin or
    /// crystal). The plain sprite is the button, tinted grey or white and swapped on press. The
    /// Text sprite is the caption, swapped on press.
    /// </summary>
    private UISprite UpgradeDamageSprite;
    private UISprite UpgradeDamageTextSprite;

    private UISprite UpgradeHealthGoldSprite;
    private UISprite UpgradeHealthSprite;
    private UISprite UpgradeHealthTextSprite;

    private UISprite UpgradeStaminaGoldSprite;
    private UISprite UpgradeStaminaSprite;
    private UISprite UpgradeStaminaTextSprite;

    /// <summary>
    /// Price labels for the next upgrade, or MAX.
    /// </summary>
    private UILabel UpgradeDamageLabel;
    private UILabel UpgradeHealthLabel;
    private UILabel UpgradeStaminaLabel;

    //--------------------------------------------
    // Enum
    //--------------------------------------------
    enum SelectUpgradeList
    {
        /// <summary>
        /// None is the starting state. With it, PurchaseUpgrade matches no case and changes
        /// nothing.
        /// </summary>
        None = 0,
        DamageUpgrade,
        HealthUpgrade,
        StaminaUpgrade,
        TotalCount,
    }
    /// <summary>
    /// Stat chosen by the last upgrade click that passed every check. PurchaseUpgrade reads it to
    /// decide what to charge and raise, and does not reset it.
    /// </summary>
    private SelectUpgradeList enSelectedUpgrade = SelectUpgradeList.None;

    //--------------------------------------------
    // Data
    //--------------------------------------------
    int nDrawCurrentTotalGold = 0;
    /// <summary>
    /// The raw counters nDrawCurrentTotalGold, nDrawCurrentTotalCash and nDrawOpenBoxCurrentExp
    /// hold values XORed with MainRootScript.KeyCode. They must be read and written only through
    /// the properties at the end of the class. Each timer collects frame time so that its counter
    /// moves at most one step per 0.02 s.
    /// </summary>
    private float fGoldUpdateDeltaTime = 0.0f;

    int nDrawCurrentTotalCash = 0;
    private float fCashUpdateDeltaTime = 0.0f;

    int nDrawOpenBoxCurrentExp = 0;
    private float fExpUpdateDeltaTime = 0.0f;

    //--------------------------------------------
    // Character Touch
    //--------------------------------------------
    Vector3 vecReturnPos = Vector3.zero;
    /// <summary>
    /// vecPrevHeroRoot holds the root's Euler angles when the press began. vecNextHeroRoot holds
    /// the angles being applied during the drag. vecReturnPos is the angle advanced frame by frame
    /// during the swing back.
    /// </summary>
    Vector3 vecPrevHeroRoot = Vector3.zero;
    Vector3 vecNextHeroRoot = Vector3.zero;

    /// <summary>
    /// Mouse positions at the press and in the current frame. Only x is used for the turn.
    /// </summary>
    Vector3 vecPrevMousePos = Vector3.zero;
    Vector3 vecNextMousePos = Vector3.zero;
    /// <summary>
    /// bCharPress is true between OnTestPress and OnTestRelease. bMovingChar is true from release
    /// until the hero reaches 180 degrees. MainSceneUpdate tests bCharPress first, so a new press
    /// overrides a swing in progress.
    /// </summary>
    private bool bCharPress = false;
    private bool bMovingChar = false;

    //--------------------------------------------
    private int[] nDefaultAttackSpeed = new int[6];

    //--------------------------------------------
    public bool bReadyGame = false;
    private GameObject MainMissionObject;
    //--------------------------------------------

    //--------------------------------------------
    // 초기 객체 생성 및 데이타 Setting
    //--------------------------------------------
    void Start()
    {//Global Controller Scripts
        // Each lookup uses an exact scene object name. GameObject.Find returns null for a missing
        // or inactive object, and the next GetComponent then throws NullReferenceException. All of
        // these objects must therefore exist and be active when this component starts.
        GameObject GlobalGame = GameObject.Find("MainRoot");
        MainRootScript = GlobalGame.GetComponent<MainRoot>();
        GameObject GameAssets = GameObject.Find("GameDataManager");
        DataManagerScript = GameAssets.GetComponent<GameDataManager>();
        GameObject GUIManagerObject = GameObject.Find("BWDGUIManager");
        GUIManagerScript = GUIManagerObject.GetComponent<GameGUIManager>();
        GameObject ResourceLoader = GameObject.Find("HeroDataSettings");
        CharacterState = ResourceLoader.GetComponent<CharacterStateScript>();
        GameObject DataTableObject = GameObject.Find("HeroWeaponDataSettings");
        WeaponDataScript = DataTableObject.GetComponent<WeaponItemDataScript>();
        GameObject LevelDataBaseObject = GameObject.Find("UserLevelDataSettings");
        LevelDataScript = LevelDataBaseObject.GetComponent<UserLevelDataScript>();

        //User Data Scripts
        GameObject UserDataObject   = GameObject.Find("ClientUserData");
        ClientDataScript            = UserDataObject.GetComponent<ClientUserDataScript>();

        //GUI Manager Scripts
        GameObject CharacShopObject = GameObject.Find("CharacShopGUI");
        // The shop and mailbox scripts are cached here so that OnHomeClick and the mail badge code
        // can reach them without a new lookup.
        UICharacShopScript = CharacShopObject.GetComponent<UICharacShop>();
        GameObject MailboxObject = GameObject.Find("MailboxGUI");
        UIMailboxScript = MailboxObject.GetComponent<UIMailbox>();
    }

    //--------------------------------------------
    // Per Frame Update: Hero Rotation And Score Counters
    //--------------------------------------------
    public void MainSceneUpdate()
    {
        // While held, the angle is rebuilt every frame from the press-time angle plus the total
        // horizontal drag, not added up frame by frame, so rounding cannot pile up.
        if (bCharPress == true)
        {
            vecNextMousePos = Input.mousePosition;
            float fMouseOffset = vecPrevMousePos.x - vecNextMousePos.x;
            // A drag across the full screen width turns the hero 200 degrees, and dragging left (x
            // falling) raises y. Example: with Screen.width 800, a press at x 500 now held at x
            // 300 gives an offset of 200; 200 / 800 * 200 = 50, so a press-time y of 180 becomes
            // 230.
            vecNextHeroRoot.y = vecPrevHeroRoot.y + ((fMouseOffset / Screen.width) * 200.0f);
            // eulerAngles reports y in 0–360. For drags within the screen the change is at most
            // about 200 degrees, so one correction brings y back into range.
            if (vecNextHeroRoot.y > 360.0f)
            {
                vecNextHeroRoot.y -= 360.0f;
            }
            else if (vecNextHeroRoot.y < 0)
                vecNextHeroRoot.y += 360.0f;
            OpeningHeroRoot.transform.localRotation = Quaternion.Euler(vecNextHeroRoot);
        }
        else if (bMovingChar == true)
        {
            // After release, the hero swings back toward y = 180 until it gets there. If the
            // current angle equals the press-time angle, nothing moves and bMovingChar stays set.
            if (OpeningHeroRoot.transform.localRotation.eulerAngles != vecPrevHeroRoot)
            {
                // The swing speed in degrees per second equals the gap between press angle and
                // release angle, so every return takes about one second whatever the drag size.
                // Example: pressed at 180 and released at 150 gives an offset of 30; y then grows
                // by about 30 per second until it reaches 180.
                float fResultOffset = vecPrevHeroRoot.y - vecNextHeroRoot.y;
                if (fResultOffset > 0)
                {
                    vecReturnPos.y += fResultOffset * Time.smoothDeltaTime;
                    OpeningHeroRoot.transform.localRotation = Quaternion.Euler(vecReturnPos);

                    // eulerAngles is read back from the quaternion, so it is again in 0–360. The
                    // snap to exactly 180 removes the last frame's overshoot and ends the swing.
                    if (OpeningHeroRoot.transform.localRotation.eulerAngles.y >= 180.0f)
                    {
                        bMovingChar = false;
                        OpeningHeroRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));
                    }
                }
                else
                {
                    // Here the drag ended at a larger angle, so the offset is zero or negative and
                    // y shrinks toward 180. Example: pressed at 180 and released at 230 gives an
                    // offset of -50, and y falls by about 50 per second.
                    vecReturnPos.y += fResultOffset * Time.smoothDeltaTime;
                    OpeningHeroRoot.transform.localRotation = Quaternion.Euler(vecReturnPos);

                    if (OpeningHeroRoot.transform.localRotation.eulerAngles.y <= 180.0f)
                    {
                        bMovingChar = false;
                        OpeningHeroRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));
                    }
                }
            }
        }

        // The counters run every frame, whether or not the hero is being touched.
        UpdateScoringGold();
        UpdateScoringCash();
        UpdateScoringExp();
    }

    //--------------------------------------------
    // Management Per Frame Score Updating
    //--------------------------------------------
    private void UpdateScoringGold()
    {
        // Once the shown value matches the stored total, the method returns and the label is not
        // rewritten.
        if (DrawCurrentTotalGold == ClientDataScript.TotalGold) { return; }

        if (DrawCurrentTotalGold > ClientDataScript.TotalGold)
        {
            // After each step the timer goes back to zero and leftover time is dropped, so there
            // is at most one step per frame. At 60 frames per second a frame adds about 0.0167 s,
            // so two frames are needed to pass 0.02 s, which gives roughly 30 steps per second.
            fGoldUpdateDeltaTime += Time.deltaTime;
            if (fGoldUpdateDeltaTime > 0.02f)
            {
                fGoldUpdateDeltaTime = 0.0f;
                // The step is the largest of 1,000,000, 100,000, 10,000, 1,000, 100 and 10 that
                // the gap strictly exceeds, or 1 when the gap is 10 or less. The display therefore
                // closes in digit by digit instead of jumping.
                int Difference = DrawCurrentTotalGold - ClientDataScript.TotalGold;                
                if (Difference > 1000000)
                    DrawCurrentTotalGold -= 1000000;
                else if (Difference > 100000)
                    DrawCurrentTotalGold -= 100000;
                else if (Difference > 10000)
                    DrawCurrentTotalGold -= 10000;
                else if (Difference > 1000)
                    DrawCurrentTotalGold -= 1000;
                else if (Difference > 100)
                    DrawCurrentTotalGold -= 100;
                else if (Difference > 10)
                    DrawCurrentTotalGold -= 10;
                else
                    DrawCurrentTotalGold -= 1;
            }
        }
        else if (ClientDataScript.TotalGold > DrawCurrentTotalGold)
        {
            fGoldUpdateDeltaTime += Time.deltaTime;
            if (fGoldUpdateDeltaTime > 0.02f)
            {
                fGoldUpdateDeltaTime = 0.0f;
                // Example: shown 0, total 2,500. Two steps of 1,000 reach 2,000. The gap of 500
                // takes four steps of 100 to 2,400. The gap of 100 takes nine steps of 10 to
                // 2,490, and the gap of 10 takes ten steps of 1. That is 25 steps, under a second
                // at 30 steps per second.
                int Difference = ClientDataScript.TotalGold - DrawCurrentTotalGold;                
                if (Difference > 1000000)
                    DrawCurrentTotalGold += 1000000;
                else if (Difference > 100000)
                    DrawCurrentTotalGold += 100000;
                else if (Difference > 10000)
                    DrawCurrentTotalGold += 10000;
                else if (Difference > 1000)
                    DrawCurrentTotalGold += 1000;
                else if (Difference > 100)
                    DrawCurrentTotalGold += 100;
                else if (Difference > 10)
                    DrawCurrentTotalGold += 10;
                else
                    DrawCurrentTotalGold += 1;
            }
        }
        else
            DrawCurrentTotalGold = ClientDataScript.TotalGold;

        // The label is null before SetStartMenuPage and after DestoryStartMenuPage. The counter
        // still moves then, but nothing is drawn.
        if (MainGoldLabel != null)
        {
            string strScoring = DrawCurrentTotalGold.ToString();
            // Thousands separators are added only to non-negative values. A negative number is
            // shown without commas.
            int Index = strScoring.IndexOf("-");
            if (Index < 0)
            {
                int nLen = strScoring.Length;
                // Works from the right end in steps of three, adding a comma wherever digits
                // remain to the left. Going right to left keeps the positions still to be visited
                // unchanged. Example: "1234567" has length 7; i becomes 4 to give "1234,567", then
                // 1 to give "1,234,567", then -2 and the loop ends.
                for (int i = nLen; i > 0; )
                {
                    i -= 3;
                    if (i > 0)
                        strScoring = strScoring.Insert(i, ",");
                }
            }
            MainGoldLabel.text = strScoring;
        }
    }

    /// <summary>
    /// Same scheme as UpdateScoringGold, but the largest step is 1,000. Example: a gap of 50,000
    /// takes 77 ticks: 49 of 1,000, nine of 100, nine of 10 and ten of 1, about 2.6 s at 30 ticks
    /// per second.
    /// </summary>
    private void UpdateScoringCash()
    {
        if (DrawCurrentTotalCash == ClientDataScript.TotalCash) { return; }

        if (DrawCurrentTotalCash > ClientDataScript.TotalCash)
        {
            fCashUpdateDeltaTime += Time.deltaTime;
            if (fCashUpdateDeltaTime > 0.02f)
            {
                fCashUpdateDeltaTime = 0.0f;
                int Difference = DrawCurrentTotalCash - ClientDataScript.TotalCash;
                if (Difference > 1000)
                    DrawCurrentTotalCash -= 1000;
                else if (Difference > 100)
                    DrawCurrentTotalCash -= 100;
                else if (Difference > 10)
                    DrawCurrentTotalCash -= 10;
                else
                    DrawCurrentTotalCash -= 1;
            }
        }
        else if (ClientDataScript.TotalCash > DrawCurrentTotalCash)
        {
            fCashUpdateDeltaTime += Time.deltaTime;
            if (fCashUpdateDeltaTime > 0.02f)
            {
                fCashUpdateDeltaTime = 0.0f;
                int Difference = ClientDataScript.TotalCash - DrawCurrentTotalCash;
                if (Difference > 1000)
                    DrawCurrentTotalCash += 1000;
                else if (Difference > 100)
                    DrawCurrentTotalCash += 100;
                else if (Difference > 10)
                    DrawCurrentTotalCash += 10;
                else
                    DrawCurrentTotalCash += 1;
            }
        }
        else
            DrawCurrentTotalCash = ClientDataScript.TotalCash;

        if (MainCashLabel != null)
        {
            string strScoring = DrawCurrentTotalCash.ToString();
            int Index = strScoring.IndexOf("-");
            if (Index < 0)
            {
                int nLen = strScoring.Length;
                for (int i = nLen; i > 0; )
                {
                    i -= 3;
                    if (i > 0)
                        strScoring = strScoring.Insert(i, ",");
                }
            }
            MainCashLabel.text = strScoring;
        }
    }

    private void UpdateScoringExp()
    {
    }

    /// <summary>
    /// Rebuilds the idle model for ClientDataScript.SelectedCharacter. The enum name for that index
    /// becomes the prefab path, and any earlier model is destroyed. The root is turned to face 180
    /// degrees, and the new instance is spawned at the root's position and rotation, parented to
    /// the root and given the character's selected weapon.
    /// </summary>
    public void SetOpenningHero()
    {
        string strTemp = string.Empty;
        // Only indices 0–5 have a prefab name.
        switch(ClientDataScript.SelectedCharacter)
        {
            case 0: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitHunter;     break;
            case 1: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitSoldier;    break;
            case 2: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitExorcist;   break;
            case 3: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitAdventurer; break;
            case 4: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitMartial;    break;
            case 5: strTemp = ""+CharacterWaitPrefabNameList.PC_WaitCowboy;     break;
        }

        // Destroy takes effect at the end of the frame, but the reference is dropped at once so
        // that only the new instance is tracked.
        if(WaitCharacter != null)
        {
            Destroy(WaitCharacter);
            WaitCharacter = null;
        }

        // The new instance copies the root's rotation, so the root is reset first. This also
        // clears any angle left from a drag or a swing.
        OpeningHeroRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));

        // Resources.Load returns null when no prefab exists at that path, and Instantiate then
        // throws. The prefab files must therefore keep the enum's names.
        WaitCharacter = (GameObject)Instantiate((GameObject)Resources.Load(strPath + strTemp, typeof(GameObject)), 
                                                        OpeningHeroRoot.transform.position, 
                                                        OpeningHeroRoot.transform.rotation);

        // Parenting to the root makes the model turn with it when MainSceneUpdate rotates the
        // root.
        WaitCharacter.transform.parent = OpeningHeroRoot.transform;

        // The weapon table is keyed by the character's selected weapon index, and the cast expects
        // a CharacterCollectData entry. The prefab must carry a PlayerWaitAnimation component,
        // otherwise the call on the next lines throws.
        int nWeaponIndex = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
        CharacterCollectData WeaponData = (CharacterCollectData)WeaponDataScript.DicWeaponDataList[nWeaponIndex];
        PlayerWaitAnimation WaitAnimation = WaitCharacter.GetComponent<PlayerWaitAnimation>();
        WaitAnimation.SetWeaponObject(WeaponData);
    }

    public void SetHeroWeapon()
    {
        // Changes only the weapon on the existing model. Before SetOpenningHero has spawned one,
        // or after DestoryStartMenuPage, this does nothing.
        if (WaitCharacter != null)
        {
            int nWeaponIndex = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
            CharacterCollectData WeaponData = (CharacterCollectData)WeaponDataScript.DicWeaponDataList[nWeaponIndex];
            PlayerWaitAnimation WaitAnimation = WaitCharacter.GetComponent<PlayerWaitAnimation>();
            WaitAnimation.SetWeaponObject(WeaponData);
        }
    }

    /// <summary>
    /// Shows Ready and hides Start Game, setting both the active flag and the collider of each.
    /// SetStartGameSprite below does the reverse. Both sprites must already have been found by
    /// SetStartMenuPage.
    /// </summary>
    public void SetReadyGame()
    {
        MainReadySprite.SetActive(true);
        MainReadySprite.collider.enabled = true;
        MainStartGameSprite.SetActive(false);
        MainStartGameSprite.collider.enabled = false;
    }
    
    public void SetStartGameSprite()
    {
        MainReadySprite.SetActive(false);
        MainReadySprite.collider.enabled = false;
        MainStartGameSprite.SetActive(true);
        MainStartGameSprite.collider.enabled = true;
    }

    //--------------------------------------------
    // GUI Buttons
    //--------------------------------------------
    public void OnItemSelectClick()
    {
        // StartRankType is 1 on the paths that lead to item selection, and 0 on the character shop
        // and home paths.
        GUIManagerScript.StartRankType = 1;
        GUIManagerScript.MovingMainSceneObject(true);
        SetStartGameSprite();

        // MainPopupObject slides to (660, -240) over 0.15 s with ease-out. When the tween
        // finishes, the method named in callWhenFinished is called on this object, so
        // OpenItemShopUI runs only after the slide. The link is a string, so renaming that method
        // breaks it without a compile error.
        GameObject MoveObject = GameObject.Find("MainPopupObject");
        TweenPosition Position = TweenPosition.Begin(MoveObject, 0.15f, new Vector3(660.0f, -240.0f, 0));
        Position.method = UITweener.Method.EaseOut;
        Position.eventReceiver = gameObject;
        Position.callWhenFinished = "OpenItemShopUI";
    }

    /// <summary>
    /// Same slide as OnItemSelectClick, but it shows the Ready button and opens the character shop
    /// when the tween ends.
    /// </summary>
    public void OnCharacShopClick()
    {
        GUIManagerScript.StartRankType = 0;

        GUIManagerScript.MovingMainSceneObject(true);
        SetReadyGame();        

        GameObject MoveObject = GameObject.Find("MainPopupObject");
        TweenPosition Position = TweenPosition.Begin(MoveObject, 0.15f, new Vector3(660.0f, -240.0f, 0));
        Position.method = UITweener.Method.EaseOut;
        Position.eventReceiver = gameObject;
        Position.callWhenFinished = "OpenCharacShopUI";
    }


    public void OnReadyGameClick()
    {
        // Only a purchased hero (CharacterPurchase == 1) can go on to item selection, and this
        // path also closes the character shop before the slide. An unpurchased hero gets an OK
        // popup instead. The click sound plays in both cases.
        if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase == 1)
        {
            GUIManagerScript.StartRankType = 1;

            GUIManagerScript.MovingMainSceneObject(true);
            GUIManagerScript.OnDestroyCharacShop();
            SetStartGameSprite();        

            GameObject MoveObject = GameObject.Find("MainPopupObject");
            TweenPosition Position = TweenPosition.Begin(MoveObject, 0.15f, new Vector3(660.0f, -240.0f, 0));
            Position.method = UITweener.Method.EaseOut;
            Position.eventReceiver = gameObject;
            Position.callWhenFinished = "OpenItemShopUI";
        }
        else
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE,
                                              UIMessagePopup.PopupStyle.POPUP_OK,
                                              "구매한 영웅이 아닙니다.");
        }

        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();        
    }

    public void OnReadyGamePress()
    {
        // Press and release only swap the shared background sprite. The Start Game handlers below
        // do the same thing to the same sprite.
        MainReadyBackSprite.spriteName = "ready_back_on";
    }

    public void OnReadyGameRelease()
    {
        MainReadyBackSprite.spriteName = "ready_back";
    }



    public void OnGameStartClick()
    {        
        // The sound plays before any check, so it is heard even when the click does nothing else.
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIEquipClickSound();

        // bReadyGame is public. Within this class only OnHomeClick writes it, setting it to false.
        // While it is false the click only plays its sound.
        if (bReadyGame == true)
        {
            if(CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase == 1)
            {
                // A true result from SetLeftHeart starts the game. False opens a yes/no popup of
                // type MOVE_STARTCOINSHOP instead.
                if (ClientDataScript.SetLeftHeart())
                    MainRootScript.SetStartGame();
                else
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_STARTCOINSHOP,
                                                       UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                       "하트가 부족합니다. 하트 구매창으로 이동하시겠습니까?");
            }
            else
            {
                GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE,
                                                  UIMessagePopup.PopupStyle.POPUP_OK,
                                                  "구매한 영웅이 아닙니다.");
            }
        }
    }

    public void OnGameStartPress()
    {
        MainReadyBackSprite.spriteName = "ready_back_on";
    }

    public void OnGameStartRelease()
    {
        MainReadyBackSprite.spriteName = "ready_back";
    }

    public void OnBuyGoldClick()
    {
        // Opens the purchase popup for gold. OnBuyCashClick below does the same for cash, and both
        // play the click sound afterwards.
        GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.GoldShop);

        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();
    }

    public void OnBuyCashClick()
    {
        GUIManagerScript.OpenCashBuyPopup(UICashBuy.ShopType.CashShop);

        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();
    }

    public void OnAddFriendClick()
    {
        GUIManagerScript.OpenInviteFriendPopup();
    }

	public void OnMailBoxClick()
    {
		GUIManagerScript.OpenMailboxPopup();
	}

    public void OnOptionPress()
    {
        // For the options button the sound plays on press, while the popup opens on click.
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();
    }

	public void OnOptionClick()
    {
        GUIManagerScript.OpenOptionPopup();
	}

    public void OnGameInfoClick()
    {
        GUIManagerScript.OpenGameInfoPopup();
    }
    
    public void OnMissionClick()
    {
        GUIManagerScript.OpenMissionPopup();
    }

    public void OnHomeClick()
    {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        // Returning home clears the ready flag and closes the shop's weapon popup and the previous
        // popup. It then slides BottomMenuObject down to y = -50, and OpenMainScene runs when that
        // slide ends through the callWhenFinished name.
        bReadyGame = false;
        UICharacShopScript.OnWeaponPopupCloseClick();

        GUIManagerScript.StartRankType = 0;
        GUIManagerScript.ClosePrevPopup();
        TweenPosition Position = TweenPosition.Begin(BottomMenuObject, 0.15f, new Vector3(400.0f, -50.0f, 0));
        Position.method = UITweener.Method.EaseOut;
        Position.eventReceiver = gameObject;
        Position.callWhenFinished = "OpenMainScene";
    }

    public void OpenMainScene()
    {
        // Tween finish target of OnHomeClick. It passes false where the shop and ready paths
        // passed true.
        GUIManagerScript.MovingMainSceneObject(false);
    }

    //--------------------------------------------
    // GUI UPGRADE
    //--------------------------------------------
    public void OnDamageClick()
    {
        // Upgrades are refused silently for a hero not yet purchased. SetCharacAbility greys the
        // buttons in that case.
        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
        return;

        //어택
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        // The level is an index into stateDamage, and its last index is the cap, so at Length - 1
        // the player is told no further upgrade is possible. Example: with 10 entries, levels 0–8
        // can be upgraded and level 9 shows MAX.
        int nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].DamageLevel;
        if (nCurLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage.Length-1)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE,
                                              UIMessagePopup.PopupStyle.POPUP_OK,
                                              "더이상 업그레이드가 불가능합니다.");
        }
        else
        {
            // The price belongs to the current level's entry. A price of 0 ends the click with no
            // popup.
            int nNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nCurLevel].DamageNeedGold;
            if (nNeedGold == 0)
            {
                return;
            }

            // CashUpgrade picks the currency: cash (shown as crystal) or gold. Too little of it
            // opens a yes/no popup pointing to the matching shop and stops here. messageGold tells
            // the GUI manager which currency the confirm popup is about: false for cash, true for
            // gold.
            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nCurLevel].CashUpgrade)
            {
                if ((ClientDataScript.TotalCash - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = false;
            }
            else
            {
                if ((ClientDataScript.TotalGold - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = true;
            }

            // The chosen stat, price and level are handed over only after every check has passed.
            // PurchaseUpgrade later reads enSelectedUpgrade and works the price out again from the
            // current level.
            enSelectedUpgrade = SelectUpgradeList.DamageUpgrade;
            GUIManagerScript.messagePrice = nNeedGold;
            GUIManagerScript.messageLevel = nCurLevel;

            // The preview reads entry nCurLevel + 1, which exists because the cap check above
            // ruled out the last index.
            string strMessage = string.Format("(현재 공격력 {1} -> 다음 공격력 {2})\n"+ "업그레이드 하시겠습니까? ", nNeedGold,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nCurLevel].DamageValue,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nCurLevel+1].DamageValue);

            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CHARACUPGRADE_PURCHASE,
                                              UIMessagePopup.PopupStyle.POPUP_YESNO,
                                              strMessage);
        }        
    }

    /// <summary>
    /// Each press and release pair swaps the button and its text sprite to their "_on" forms and
    /// back, resizing each with MakePixelPerfect. The null checks let these run before
    /// SetStartMenuPage or after DestoryStartMenuPage without effect.
    /// </summary>
    public void OnDamagePress()
    {
        if (UpgradeDamageSprite != null)
        {
            UpgradeDamageSprite.spriteName = "upgrade_button_on";
            UpgradeDamageSprite.MakePixelPerfect();
        }

        if (UpgradeDamageTextSprite != null)
        {
            UpgradeDamageTextSprite.spriteName = "upgrade03_on";
            UpgradeDamageTextSprite.MakePixelPerfect();
        }
    }

    public void OnDamageRelease()
    {
        if (UpgradeDamageSprite != null)
        {
            UpgradeDamageSprite.spriteName = "upgrade_button";
            UpgradeDamageSprite.MakePixelPerfect();
        }

        if (UpgradeDamageTextSprite != null)
        {
            UpgradeDamageTextSprite.spriteName = "upgrade03";
            UpgradeDamageTextSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Same checks and hand-off as OnDamageClick, applied to HealthLevel and stateHealth.
    /// </summary>
    public void OnHealthClick()
    {
        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
        return;

        //체력
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        int nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].HealthLevel;
        if (nCurLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth.Length-1)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE,
                                              UIMessagePopup.PopupStyle.POPUP_OK,
                                              "더이상 업그레이드가 불가능합니다.");
        }
        else
        {
            int nNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nCurLevel].HealthNeedGold;
            if (nNeedGold == 0)
            {
                return;
            }

            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nCurLevel].CashUpgrade)
            {
                if ((ClientDataScript.TotalCash - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = false;
            }
            else
            {
                if ((ClientDataScript.TotalGold - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = true;
            }

            enSelectedUpgrade = SelectUpgradeList.HealthUpgrade;
            GUIManagerScript.messagePrice = nNeedGold;
            GUIManagerScript.messageLevel = nCurLevel;

            string strMessage = string.Format("(현재 체력 {1} -> 다음 체력 {2})\n" + "업그레이드 하시겠습니까?", nNeedGold,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nCurLevel].HealthValue,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nCurLevel+1].HealthValue);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CHARACUPGRADE_PURCHASE,
                                              UIMessagePopup.PopupStyle.POPUP_YESNO,
                                              strMessage);
        }
    }

    public void OnHealthPress()
    {
        if (UpgradeHealthSprite != null)
        {
            UpgradeHealthSprite.spriteName = "upgrade_button_on";
            UpgradeHealthSprite.MakePixelPerfect();
        }

        if (UpgradeHealthTextSprite != null)
        {
            // The health caption uses the "upgrade02" sprite pair. Damage uses "upgrade03" and
            // stamina uses "upgrade01".
            UpgradeHealthTextSprite.spriteName = "upgrade02_on";
            UpgradeHealthTextSprite.MakePixelPerfect();
        }
    }

    public void OnHealthRelease()
    {
        if (UpgradeHealthSprite != null)
        {
            UpgradeHealthSprite.spriteName = "upgrade_button";
            UpgradeHealthSprite.MakePixelPerfect();
        }

        if (UpgradeHealthTextSprite != null)
        {
            UpgradeHealthTextSprite.spriteName = "upgrade02";
            UpgradeHealthTextSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Same as OnDamageClick for StaminaLevel and stateStamina. The popup calls this stat attack
    /// speed, and SetCurrentCharacter adds a per-hero attack speed base to it.
    /// </summary>
    public void OnStaminaClick()
    {
        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1)
        return;

        //공격속도
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.PlayMainSceneGUIRockClickSound();

        int nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].StaminaLevel;
        if (nCurLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina.Length-1)
        {
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE,
                                              UIMessagePopup.PopupStyle.POPUP_OK,
                                              "더이상 업그레이드가 불가능합니다.");
        }
        else
        {
            int nNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nCurLevel].StaminaNeedGold;
            if (nNeedGold == 0)
            {
                return;
            }

            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nCurLevel].CashUpgrade)
            {
                if ((ClientDataScript.TotalCash - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_CASHSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "크리스탈이 부족합니다.\n크리스탈 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = false;
            }
            else
            {
                if ((ClientDataScript.TotalGold - nNeedGold) < 0)
                {
                    GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MOVE_GOLDSHOP,
                                                      UIMessagePopup.PopupStyle.POPUP_YESNO,
                                                      "골드가 부족합니다.\n골드 구매창으로 이동하시겠습니까?");
                    return;
                }
                GUIManagerScript.messageGold = true;
            }

            enSelectedUpgrade = SelectUpgradeList.StaminaUpgrade;
            GUIManagerScript.messagePrice = nNeedGold;
            GUIManagerScript.messageLevel = nCurLevel;

            string strMessage = string.Format("(현재 공격속도 {1} -> 다음 공격속도 {2})\n" + "업그레이드 하시겠습니까?", nNeedGold,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nCurLevel].StaminaValue,
                                                                  CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nCurLevel+1].StaminaValue);
            GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CHARACUPGRADE_PURCHASE,
                                              UIMessagePopup.PopupStyle.POPUP_YESNO,
                                              strMessage);
        }
    }

    public void OnStaminaPress()
    {
        if (UpgradeStaminaSprite != null)
        {
            UpgradeStaminaSprite.spriteName = "upgrade_button_on";
            UpgradeStaminaSprite.MakePixelPerfect();
        }

        if (UpgradeStaminaTextSprite != null)
        {
            UpgradeStaminaTextSprite.spriteName = "upgrade01_on";
            UpgradeStaminaTextSprite.MakePixelPerfect();
        }
    }

    public void OnStaminaRelease()
    {
        if (UpgradeStaminaSprite != null)
        {
            UpgradeStaminaSprite.spriteName = "upgrade_button";
            UpgradeStaminaSprite.MakePixelPerfect();
        }

        if (UpgradeStaminaTextSprite != null)
        {
            UpgradeStaminaTextSprite.spriteName = "upgrade01";
            UpgradeStaminaTextSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Carries out the upgrade picked by the last successful stat click. It plays the purchase
    /// sound, takes the current level's price from cash or gold, adds it to the matching consumed
    /// total and raises the level by one. It returns true when cash was spent, and false when gold
    /// was spent or nothing was selected. The balance and cap are not checked here, and
    /// enSelectedUpgrade is not cleared, so each call charges and levels up again.
    /// </summary>
    public bool PurchaseUpgrade()
    {
        GameObject GUISoundObject = GameObject.Find("GUISound");
        GUISound SoundScript = GUISoundObject.GetComponent<GUISound>();
        SoundScript.UpgradePurchaseSound();

        bool bCashOutput = false;

        // With None or TotalCount no case matches, nothing changes and false is returned.
        switch(enSelectedUpgrade)
        {
        case SelectUpgradeList.DamageUpgrade:
            // Level and price are read again here, so the charge matches the entry for the level
            // being left. Example: at DamageLevel 2, with entry 2 costing 300 gold, 300 is taken
            // from TotalGold, 300 is added to ConsumeGold and DamageLevel becomes 3.
            int nDamageCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].DamageLevel;
            int nDamageNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nDamageCurLevel].DamageNeedGold;
            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nDamageCurLevel].CashUpgrade)
            {
                bCashOutput = true;
                ClientDataScript.TotalCash   -= nDamageNeedGold;
                ClientDataScript.ConsumeCash += nDamageNeedGold;
            }
            else
            {
                bCashOutput = false;
                ClientDataScript.TotalGold   -= nDamageNeedGold;
                ClientDataScript.ConsumeGold += nDamageNeedGold;
            }
            CharacterState.CharacterState[ClientDataScript.SelectedCharacter].DamageLevel += 1;
            
            break;

        case SelectUpgradeList.HealthUpgrade:
            int nHealthCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].HealthLevel;
            int nHealthNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nHealthCurLevel].HealthNeedGold;
            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nHealthCurLevel].CashUpgrade)
            {
                bCashOutput = true;
                ClientDataScript.TotalCash   -= nHealthNeedGold;
                ClientDataScript.ConsumeCash += nHealthNeedGold;
          }
            else
            {
                bCashOutput = false;
                ClientDataScript.TotalGold   -= nHealthNeedGold;
                ClientDataScript.ConsumeGold += nHealthNeedGold;
            }
            CharacterState.CharacterState[ClientDataScript.SelectedCharacter].HealthLevel += 1;
            
            break;

        case SelectUpgradeList.StaminaUpgrade:
            int nStaminaCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].StaminaLevel;
            int nStaminaNeedGold = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nStaminaCurLevel].StaminaNeedGold;
            // The currency flag comes from the same level entry as the price, so the charge always
            // uses the currency the click handler checked, as long as the level has not changed in
            // between.
            if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nStaminaCurLevel].CashUpgrade)
            {
                bCashOutput = true;
                ClientDataScript.TotalCash   -= nStaminaNeedGold;
                ClientDataScript.ConsumeCash += nStaminaNeedGold;
            }
            else
            {
                bCashOutput = false;
                ClientDataScript.TotalGold   -= nStaminaNeedGold;
                ClientDataScript.ConsumeGold += nStaminaNeedGold;
            }

            CharacterState.CharacterState[ClientDataScript.SelectedCharacter].StaminaLevel += 1;

            break;
        }

        return bCashOutput;
    }

    /// <summary>
    /// Refreshes the three price labels, currency icons and button tints for the selected hero.
    /// SetCurrentCharacter calls it last, and it assumes the widgets from SetStartMenuPage.
    /// </summary>
    public void SetCharacAbility()
    {
        Vector3 vecScale = new Vector3(0.7f, 0.7f, 0.0f);

        int nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].DamageLevel;
        // A price of 0 from GetDamageNeedGold is shown as MAX. Any other price is shown as a plain
        // number without thousands separators.
        int nGold = CharacterState.GetDamageNeedGold(ClientDataScript.SelectedCharacter);
        if (nGold == 0)
        {
            UpgradeDamageLabel.text = "MAX";
        }
        else
        {
            UpgradeDamageLabel.text = nGold.ToString();
        }

        // The icon follows the current level's CashUpgrade flag: crystal for cash, coin for gold.
        // The scale is assigned after MakePixelPerfect, so the fixed 0.7 scale is what remains.
        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage[nCurLevel].CashUpgrade)
        {
            UpgradeDamageGoldSprite.spriteName = "crystal";
        }
        else
        {
            UpgradeDamageGoldSprite.spriteName = "coin";
        }
        UpgradeDamageGoldSprite.MakePixelPerfect();
        UpgradeDamageGoldSprite.transform.localScale = vecScale;


        nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].HealthLevel;
        nGold = CharacterState.GetHealthNeedGold(ClientDataScript.SelectedCharacter);
        if (nGold == 0)
        {
            UpgradeHealthLabel.text = "MAX";
        }
        else
        {
            UpgradeHealthLabel.text = nGold.ToString();
        }

        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth[nCurLevel].CashUpgrade)
        {
            UpgradeHealthGoldSprite.spriteName = "crystal";
        }
        else
        {
            UpgradeHealthGoldSprite.spriteName = "coin";
        }
        UpgradeHealthGoldSprite.MakePixelPerfect();
        UpgradeHealthGoldSprite.transform.localScale = vecScale;


        nCurLevel = CharacterState.CharacterState[ClientDataScript.SelectedCharacter].StaminaLevel;
        nGold = CharacterState.GetStaminaNeedGold(ClientDataScript.SelectedCharacter);
        if (nGold == 0)
        {
            UpgradeStaminaLabel.text = "MAX";
        }
        else
        {
            UpgradeStaminaLabel.text = nGold.ToString();
        }

        if (CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina[nCurLevel].CashUpgrade)
        {
            UpgradeStaminaGoldSprite.spriteName = "crystal";
        }
        else
        {
            UpgradeStaminaGoldSprite.spriteName = "coin";
        }
        UpgradeStaminaGoldSprite.MakePixelPerfect();
        UpgradeStaminaGoldSprite.transform.localScale = vecScale;

        // Unpurchased heroes get grey upgrade buttons, matching the early return in the stat click
        // handlers.
        if ( CharacterState.CharacterState[ClientDataScript.SelectedCharacter].CharacterPurchase != 1 )
        {
            UpgradeDamageSprite.color  = Color.gray;
            UpgradeHealthSprite.color  = Color.gray;
            UpgradeStaminaSprite.color = Color.gray;
        }
        else
        {
            UpgradeDamageSprite.color  = Color.white;
            UpgradeHealthSprite.color  = Color.white;
            UpgradeStaminaSprite.color = Color.white;
        }
    }

    //--------------------------------------------
    public void OpenCharacShopUI()
    {
        // Tween finish target. It opens the shop popup, then raises BottomMenuObject to y = 50,
        // the position OnHomeClick later moves back to -50.
        GUIManagerScript.OpenCharacShopUI();
        TweenPosition Position = TweenPosition.Begin(BottomMenuObject, 0.15f, new Vector3(400.0f, 50.0f, 0));
        Position.method = UITweener.Method.EaseOut;
    }

    public void OpenItemShopUI()
    {
        GUIManagerScript.OpenItemSelectPopup();
        TweenPosition Position = TweenPosition.Begin(BottomMenuObject, 0.15f, new Vector3(400.0f, 50.0f, 0));
        Position.method = UITweener.Method.EaseOut;
    }

    //--------------------------------------------
    // Hero Rotation By Touch
    //--------------------------------------------
    public void OnTestPress()
    {
        // Starts a drag by recording the root's current angles and the mouse position.
        // MainSceneUpdate measures against both every frame until release.
        bCharPress = true;

        vecPrevHeroRoot = OpeningHeroRoot.transform.localRotation.eulerAngles;
        vecPrevMousePos = Input.mousePosition;
    }

    public void OnTestRelease()
    {
        // Ends the drag and starts the swing back from the last dragged angle, which vecReturnPos
        // then carries forward frame by frame.
        bCharPress = false;
        bMovingChar = true;

        vecReturnPos = vecNextHeroRoot;
    }

    UISprite GetSpriteObjectComponent(string ObjectName)
    {
        // Looks the object up by name on every call. A missing or inactive object makes Find
        // return null and GetComponent throw, while an object without the component gives null.
        GameObject InputObject = GameObject.Find(ObjectName);
        return InputObject.GetComponent<UISprite>();
    }

    UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject InputObject = GameObject.Find(ObjectName);
        return InputObject.GetComponent<UILabel>();
    }

    //--------------------------------------------
    // Destory Objects
    //--------------------------------------------
    public void DestoryStartMenuPage()
    {
        // Destroys the idle model and drops most widget references so that SetStartMenuPage can
        // rebuild the page. OpeningHeroRoot and MainReadyBackSprite, among others, are kept.
        // Handlers with null checks then do nothing, but others, such as SetCurrentCharacter, need
        // SetStartMenuPage to run again first.
        if (WaitCharacter != null)
        {
            Destroy(WaitCharacter);
            WaitCharacter = null;
        }

        //--------------------------------------
        MainBottomObject    = null;
        BottomMenuObject    = null;
        CashPurchaseObject  = null;
        CurrentExpObject    = null;
        GoldPurchaseObject  = null;

        MainGoldLabel       = null;
        MainLevelLabel      = null;
        MainCashLabel       = null;
        MainReadySprite     = null;
        MainStartGameSprite = null;
        MainExpSprite       = null;

        //--------------------------------------
        MainHeroSkillLabel = null;

        //--------------------------------------
        UpgradeDamageGoldSprite    = null;
        UpgradeDamageSprite        = null;
        UpgradeDamageTextSprite    = null;
        UpgradeHealthGoldSprite    = null;
        UpgradeHealthSprite        = null;
        UpgradeHealthTextSprite    = null;
        UpgradeStaminaGoldSprite   = null;
        UpgradeStaminaSprite       = null;
        UpgradeStaminaTextSprite   = null;

        UpgradeDamageLabel  = null;
        UpgradeHealthLabel  = null;
        UpgradeStaminaLabel = null;
    }

    public void SetCurrentCharacter()
    {
        // Fills the selected hero's level labels, stat bars, weapon icon and level, and skill
        // text, then calls SetCharacAbility. A level at the last index of its table shows a red
        // MAX; any other level shows "Lv.n" in BsicColor.
        Color BsicColor = new Color(0.64705884f, 0.9254902f, 1.0f);

        int nAbilityLevel = CharacterState.GetDamageLevel(ClientDataScript.SelectedCharacter);
        if(nAbilityLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateDamage.Length - 1)
        {
            MainAttackLevelLabel.color = Color.red;
            MainAttackLevelLabel.text  = "MAX";
        }
        else
        {
            MainAttackLevelLabel.color = BsicColor;
            MainAttackLevelLabel.text  = "Lv." + nAbilityLevel;
        }

        nAbilityLevel = CharacterState.GetHealthLevel(ClientDataScript.SelectedCharacter);        
        if(nAbilityLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateHealth.Length - 1)
        {
            MainHealthLevelLabel.color = Color.red;
            MainHealthLevelLabel.text  = "MAX";
        }
        else
        {
            MainHealthLevelLabel.color = BsicColor;
            MainHealthLevelLabel.text  = "Lv." + nAbilityLevel;
        }

        nAbilityLevel = CharacterState.GetStaminaLevel(ClientDataScript.SelectedCharacter);
        if(nAbilityLevel == CharacterState.CharacterState[ClientDataScript.SelectedCharacter].stateStamina.Length - 1)
        {
            MainStaminaLevelLabel.color = Color.red;
            MainStaminaLevelLabel.text  = "MAX";
        }
        else
        {
            MainStaminaLevelLabel.color = BsicColor;
            MainStaminaLevelLabel.text  = "Lv." + nAbilityLevel;
        }

        // Bar fills use fixed scales. Attack is weapon damage plus upgraded damage, over 100.
        // Health is over 100, and attack speed over 200. The float cast here, and the float
        // literals in the lines below, keep these divisions in floating point.
        int nCurDamage = WeaponDataScript.GetWeaponDamage(ClientDataScript.SelectedCharacter) + CharacterState.GetDamageValue(ClientDataScript.SelectedCharacter);
        float fFillAmount = (float)nCurDamage / 100.0f;
        MainAttackLevelSprite.fillAmount = fFillAmount;

        int nHPPoint = CharacterState.GetHealthValue(ClientDataScript.SelectedCharacter);
        fFillAmount = nHPPoint / 100.0f;
        MainHealthLevelSprite.fillAmount = fFillAmount;

        // nDefaultAttackSpeed is filled in SetStartMenuPage just before it calls this method; if
        // called earlier the base is 0. An index above 5 throws IndexOutOfRangeException. Example:
        // the hunter (index 0) with a stamina value of 20 gets (20 + 30) / 200 = 0.25.
        int nAttackSpeedValue = CharacterState.GetStaminaValue(ClientDataScript.SelectedCharacter) + nDefaultAttackSpeed[ClientDataScript.SelectedCharacter];
        fFillAmount = nAttackSpeedValue / 200.0f;
        MainStaminaLevelSprite.fillAmount = fFillAmount;

        int nWeaponIndex = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
        // The weapon level caps at the last index of WeaponUpgradeList, the same rule as the stat
        // levels.
        CharacterCollectData WeaponData = (CharacterCollectData)WeaponDataScript.DicWeaponDataList[nWeaponIndex];
        MainWeaponEquipSprite.spriteName = WeaponData.TextureName;
        nAbilityLevel = WeaponData.WeaponUpgradeLevel;
        if(nAbilityLevel == WeaponData.WeaponUpgradeList.Length - 1)
        {
            MainWeaponLevelLabel.color = Color.red; 
            MainWeaponLevelLabel.text  = "MAX";
        }
        else
        {
            MainWeaponLevelLabel.color = BsicColor;
            MainWeaponLevelLabel.text  = "Lv." + nAbilityLevel;
        }

        //--------------------------------------
        string strSkillInformation = string.Empty;
        // A fixed skill description for each character index 0–5; any other index gets
        // string.Empty.
        switch(ClientDataScript.SelectedCharacter)
        {
            case 0: strSkillInformation = "정의로운 보안관"; break;
            case 1: strSkillInformation = "경험치 획득량 1.5배 증가"; break;
            case 2: strSkillInformation = "재료를 끌어 모읍니다."; break;
            case 3: strSkillInformation = "버서커 지속시간 1.5배 증가"; break;
            case 4: strSkillInformation = "체력의 50%로 부활"; break;
            case 5: strSkillInformation = "골드 획득량 1.5배 증가"; break;
        }
        MainHeroSkillLabel.text = strSkillInformation;

        SetCharacAbility();
    }

    public void SetMailCount()
    {
        // Shows the mail count when there is mail and hides the badge when there is none. The
        // count branch only sets the text and leaves the enabled flags as they were.
        if (UIMailboxScript.dicMailboxTableList.Count > 0)
        {
            MainMailboxCountLabel.text = UIMailboxScript.dicMailboxTableList.Count.ToString();
        }
        else
        {
            MainMailboxBackSprite.enabled = false;
            MainMailboxCountLabel.enabled = false;
        }
    }

    public void SetStartMenuPage()
    {
        //-------------------------
        fGoldUpdateDeltaTime = 0.0f;
        fCashUpdateDeltaTime = 0.0f;
        fExpUpdateDeltaTime = 0.0f;

        // Writing through the properties stores these values XORed with KeyCode. Before this, a
        // raw field of 0 would read back as KeyCode itself.
        DrawCurrentTotalGold = ClientDataScript.TotalGold;
        DrawCurrentTotalCash = ClientDataScript.TotalCash;

        //Top Bottom Object
        MainBottomObject = GameObject.Find("MainBottomObject");
        BottomMenuObject = GameObject.Find("BottomMenuObject");
        CashPurchaseObject = GameObject.Find("CashPurchaseObject");
        CurrentExpObject = GameObject.Find("CurrentExpObject");
        GoldPurchaseObject = GameObject.Find("GoldPurchaseObject");

        OpeningHeroRoot = GameObject.Find("OpeningHeroRoot");

        MainGoldLabel = GetLabelObjectComponent("MainGoldLabel");        
        MainLevelLabel = GetLabelObjectComponent("MainLevelLabel");        
        MainCashLabel = GetLabelObjectComponent("MainCashLabel");        

        MainAttackLevelLabel = GetLabelObjectComponent("MainAttackLevelLabel");
        MainHealthLevelLabel = GetLabelObjectComponent("MainHealthLevelLabel");
        MainStaminaLevelLabel = GetLabelObjectComponent("MainStaminaLevelLabel");

        MainAttackLevelSprite = GetSpriteObjectComponent("MainAttackLevelSprite");
        MainHealthLevelSprite = GetSpriteObjectComponent("MainHealthLevelSprite");
        MainStaminaLevelSprite = GetSpriteObjectComponent("MainStaminaLevelSprite");

        MainWeaponEquipSprite = GetSpriteObjectComponent("MainWeaponEquipSprite");
        MainWeaponLevelLabel = GetLabelObjectComponent("MainWeaponLevelLabel");

        MainHeroSkillLabel = GetLabelObjectComponent("MainHeroSkillLabel");

        
        //---------------------------------------
        MainLevelLabel.text = ClientDataScript.PlayerLevel.ToString();

        MainExpSprite = GetSpriteObjectComponent("MainExpSprite");

        MainMissionObject = GameObject.Find("MainMissionObject");        

        // Past the end of LevelExpList the bar is full. Otherwise the entry at index PlayerLevel
        // holds the experience needed, and the ratio is capped at 1. Example: PlayerLevel 3 with
        // LevelExp 200 and 50 current experience fills 0.25.
        if (LevelDataScript.LevelExpList.Length <= ClientDataScript.PlayerLevel)
        {
            MainExpSprite.fillAmount = 1.0f;
        }
        else
        {
            // Zero experience shows an empty bar without reading the table.
            if (ClientDataScript.PlayerCurrentExp == 0)
            {
                MainExpSprite.fillAmount = 0.0f;
            }
            else
            {
                float fMaxExp = LevelDataScript.LevelExpList[ClientDataScript.PlayerLevel].LevelExp;
                float fCurrentExp = (float)ClientDataScript.PlayerCurrentExp;
                float fFillAmount = fCurrentExp / fMaxExp;
                if (fFillAmount >= 1.0f)
                {
                    fFillAmount = 1.0f;
                }
                MainExpSprite.fillAmount = fFillAmount;
            }
        }

        // Same right-to-left comma insertion as the counters, done once here so the labels are
        // correct before the first MainSceneUpdate.
        string strScoring = DrawCurrentTotalGold.ToString();
        int Index = strScoring.IndexOf("-");
        if (Index < 0)
        {
            int nLen = strScoring.Length;
            for (int i = nLen; i > 0; )
            {
                i -= 3;
                if (i > 0)
                    strScoring = strScoring.Insert(i, ",");
            }
        }

        string strScoringCash = DrawCurrentTotalCash.ToString();
        Index = strScoringCash.IndexOf("-");
        if (Index < 0)
        {
            int nLen = strScoringCash.Length;
            for (int i = nLen; i > 0;)
            {
                i -= 3;
                if (i > 0)
                    strScoringCash = strScoringCash.Insert(i, ",");
            }
        }

        MainGoldLabel.text = strScoring;
        MainCashLabel.text = strScoringCash;

        // Find sees only active objects, so both buttons must be active at this point. Start Game
        // is hidden right after, so looking it up by name again would fail while it stays
        // inactive.
        MainReadySprite = GameObject.Find("MainReadySprite");
        MainReadyBackSprite = GetSpriteObjectComponent("MainReadyBackSprite");
        MainStartGameSprite = GameObject.Find("MainStartGameSprite");
        MainReadySprite.SetActive(true);
        MainReadySprite.collider.enabled = true;
        MainStartGameSprite.SetActive(false);
        MainStartGameSprite.collider.enabled = false;

        MainMailboxBackSprite = GetSpriteObjectComponent("MainMailboxBackSprite");
        MainMailboxCountLabel = GetLabelObjectComponent("MainMailboxCountLabel");

        // Same badge rule as SetMailCount.
        if (UIMailboxScript.dicMailboxTableList.Count > 0)
        {
            MainMailboxCountLabel.text = UIMailboxScript.dicMailboxTableList.Count.ToString();
        }
        else
        {
            MainMailboxBackSprite.enabled = false;
            MainMailboxCountLabel.enabled = false;
        }

        //Character UI        
        UpgradeDamageGoldSprite    = GetSpriteObjectComponent("UpgradeDamageGoldSprite");
        UpgradeDamageSprite        = GetSpriteObjectComponent("UpgradeDamageSprite");
        UpgradeDamageTextSprite    = GetSpriteObjectComponent("UpgradeDamageTextSprite");
        UpgradeHealthGoldSprite    = GetSpriteObjectComponent("UpgradeHealthGoldSprite");
        UpgradeHealthSprite        = GetSpriteObjectComponent("UpgradeHealthSprite");
        UpgradeHealthTextSprite    = GetSpriteObjectComponent("UpgradeHealthTextSprite");
        UpgradeStaminaGoldSprite   = GetSpriteObjectComponent("UpgradeStaminaGoldSprite");
        UpgradeStaminaSprite       = GetSpriteObjectComponent("UpgradeStaminaSprite");
        UpgradeStaminaTextSprite   = GetSpriteObjectComponent("UpgradeStaminaTextSprite");

        UpgradeDamageLabel  = GetLabelObjectComponent("UpgradeDamageLabel");
        UpgradeHealthLabel  = GetLabelObjectComponent("UpgradeHealthLabel");
        UpgradeStaminaLabel = GetLabelObjectComponent("UpgradeStaminaLabel");

        // Base attack speed for each character index, in the same order as
        // CharacterWaitPrefabNameList. SetCurrentCharacter adds it to the upgraded stamina value
        // for the attack speed bar.
        nDefaultAttackSpeed[0] = 30;  // 헌터
        nDefaultAttackSpeed[1] = 23;  // 군인
        nDefaultAttackSpeed[2] = 48;  // 퇴마사
        nDefaultAttackSpeed[3] = 90;  // 모험가
        nDefaultAttackSpeed[4] = 50;  // 무도가
        nDefaultAttackSpeed[5] = 40;  // 카우보이

        // These calls come last because they read the widgets, tables and bases set above.
        SetCurrentCharacter();
        SetOpenningHero();
    }

    /// <summary>
    /// Stores the shown gold XORed with MainRootScript.KeyCode and XORs again on read, which gives
    /// back the original because x ^ k ^ k == x. Example: with KeyCode 5, setting 12 stores 9, and
    /// reading returns 12. Both accessors need MainRootScript, so they throw before Start has run.
    /// </summary>
    public int DrawCurrentTotalGold
    {
        get
        {
            return nDrawCurrentTotalGold ^ MainRootScript.KeyCode;
        }
        set
        {
            nDrawCurrentTotalGold = value ^ MainRootScript.KeyCode;
        }
    }

    /// <summary>
    /// Same XOR scheme for the shown cash.
    /// </summary>
    public int DrawCurrentTotalCash
    {
        get
        {
            return nDrawCurrentTotalCash ^ MainRootScript.KeyCode;
        }
        set
        {
            nDrawCurrentTotalCash = value ^ MainRootScript.KeyCode;
        }
    }

    /// <summary>
    /// Same XOR scheme for the experience value. The raw field starts at 0, so until a value is
    /// assigned this reads back as KeyCode.
    /// </summary>
    public int DrawOpenBoxCurrentExp
    {
        get
        {
            return nDrawOpenBoxCurrentExp ^ MainRootScript.KeyCode;
        }
        set
        {
            nDrawOpenBoxCurrentExp = value ^ MainRootScript.KeyCode;
        }
    }
}
