/*
 * Runs a timed screen-cover transition and then starts play. SetMainWavePage looks up three hide
 * sprites and five wave objects by name and hides them. StartMainWave scales the wave objects in
 * one after another, empties the hide sprites and sets bWave. While bWave is set, Update drives
 * UpdateHideSprite, which fills the bottom, top and middle sprites in turn. Once all three are
 * full, Update counts down fWaveDelaySec, prepares for tutorial, rush or normal play, reports
 * StartWait to MainRoot and calls Release to hide everything.
 */
using UnityEngine;

public class UIMainWave : MonoBehaviour
{
    private MainRoot MainRootScript = null;
    private ProbHouseMain HouseScript = null;
    private GameDataManager GameDataManagerScript = null;
    private ClientUserDataScript ClientDataScript = null;
    private CameraAroundRotate CameraScript = null;
    private UIMainGame UIMainGameScript = null;

    private UISprite TopHideSprite = null;
    private UISprite MiddleHideSprite = null;
    private UISprite BottomHideSprite = null;
    /// <summary>
    /// Which hide sprite is filling: 0 bottom, 1 top, 2 middle; 3 means all three are full and the
    /// countdown in Update is running.
    /// </summary>
    private int nHideType = 0;
    /// <summary>
    /// Progress of the current fill from 0 to 1; fHideDuration is the number of seconds one fill
    /// takes.
    /// </summary>
    private float fHideFactor = 0f;
    private float fHideDuration = 0.0f;
    /// <summary>
    /// Seconds since StartMainWave; filling waits until this reaches 0.75. It keeps counting
    /// afterwards, so the wait happens only once per wave.
    /// </summary>
    private float fHideDealySec = 0f;
    /// <summary>
    /// Countdown after all fills finish; set to 1.5 s in StartMainWave and reduced only while
    /// nHideType is 3.
    /// </summary>
    private float fWaveDelaySec = 0f;
    private GameObject[] WaveObject = new GameObject[5];

    public bool bWave = false;

    // Use this for initialization
    void Start ()
    {
        GameObject ObjectScript = GameObject.Find( "MainRoot" );
        this.MainRootScript = ObjectScript.GetComponent<MainRoot>() as MainRoot;
        this.CameraScript = ObjectScript.GetComponent<CameraAroundRotate>() as CameraAroundRotate;

        GameObject HouseObjectScript = GameObject.Find( "HouseAnimation" );
        this.HouseScript = HouseObjectScript.GetComponent<ProbHouseMain>() as ProbHouseMain;

        GameObject GameDataManagerObjectScript = GameObject.Find( "GameDataManager" );
        this.GameDataManagerScript = GameDataManagerObjectScript.GetComponent<GameDataManager>() as GameDataManager;

        GameObject ClientDataScriptObject = GameObject.Find( "ClientUserData" );
        this.ClientDataScript = ClientDataScriptObject.GetComponent<ClientUserDataScript>() as ClientUserDataScript;

        GameObject UIMainScriptObject = GameObject.Find( "MainGameGUI" );
        this.UIMainGameScript = UIMainScriptObject.GetComponent<UIMainGame>() as UIMainGame;
    }
    
    // Update is called once per frame
    private void Update ()
    {
        if ( this.bWave == true )
        {
            UpdateHideSprite();

            // With smooth frame times the cover is complete about 0.75 + 3 × 0.3 = 1.65 s after
            // StartMainWave, and this branch ends the wave about 1.5 s later.
            if ( this.nHideType == 3 )
            {
                fWaveDelaySec -= Time.smoothDeltaTime;
                // From the last second of the countdown until it ends, DisableShowTime is called
                // on every frame while StartRushEnabled is 1.
                if ( fWaveDelaySec <= 1f && this.GameDataManagerScript.StartRushEnabled == 1 )
                {
                    this.HouseScript.DisableShowTime ();
                }

                if ( fWaveDelaySec <= 0f )
                {
                    if ( MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene )
                    {
                        this.HouseScript.SetTutorialHouse();
                        this.CameraScript.Release();
                        this.MainRootScript.OnActiveMainGameEventChanged ( MainRoot.MainGameEventChangeReason.StartWait );
                    }
                    else if ( this.GameDataManagerScript.StartRushEnabled == 1 )
                    {
                        this.MainRootScript.StartRushComplete ();
                        this.GameDataManagerScript.StartRushEnabled = 0;
                        this.MainRootScript.OnActiveMainGameEventChanged ( MainRoot.MainGameEventChangeReason.StartWait );
                    }
                    else
                    {
                        this.HouseScript.SetMainGameHouse();
                        this.CameraScript.Release();
                        this.MainRootScript.OnActiveMainGameEventChanged ( MainRoot.MainGameEventChangeReason.StartWait );
                    }
                    bWave = false;
                    nHideType = 0;
                    Release();
                }
            }
        }
    }
    private void UpdateHideSprite ()
    {
        this.fHideDealySec += Time.smoothDeltaTime;
        if ( this.fHideDealySec < 0.75f )
        {
            return;
        }

        float fLerpTime = Time.smoothDeltaTime;
        // Example: with 0.016 s frames and a 0.3 s duration, the factor grows by about 0.053 per
        // frame and reaches 1 after 19 frames.
        this.fHideFactor += 1.0f / this.fHideDuration * fLerpTime;
        this.fHideFactor = Mathf.Clamp01 ( this.fHideFactor );
        
        if ( this.fHideFactor >= 1.0f )
        {
            this.fHideFactor = 1.0f;
        }
        
        // Lerp from 0 to 1 returns the factor unchanged, so fResult equals the clamped factor.
        float fResult = Mathf.Lerp( 0.0f, 1.0f, this.fHideFactor );

        if ( fResult >= 1f )
        {
            fResult = 1f;
        }

        if ( fResult <= 0f )
        {
            fResult = 0f;
        }

        // Once nHideType is 3, no sprite is written.
        if ( this.nHideType == 0 ) this.BottomHideSprite.fillAmount = fResult;
        else if ( this.nHideType == 1 ) this.TopHideSprite.fillAmount = fResult;
        else if ( this.nHideType == 2 ) this.MiddleHideSprite.fillAmount = fResult;
        
        // At the end of a fill the next sprite starts again from 0. After the middle sprite the
        // factor stays at 1, so this block runs on every later frame, stepping nHideType to 4 and
        // straight back to 3.
        if ( this.fHideFactor >= 1f )
        {
            nHideType += 1;
            
            if ( this.nHideType > 2 )
            {
                nHideType = 3;
            }
            
            if ( this.nHideType <= 2 )
            {
                this.fHideFactor = 0f;
                this.fHideDuration = 0.3f;
            }
        }
    }
    public void StartMainWave ()
    {
        // Needs SetMainWavePage first, since the array entries are null before it and after
        // DestroyMainWavePage. The objects start 0.15 s apart and each grows from zero scale over
        // 0.3 s, so the last finishes at 0.9 s.
        for ( int i = 0; i < 5; ++i )
        {
            WaveObject[i].SetActive( true );
            WaveObject[i].transform.localScale = new Vector3 ( 0, 0, 1 );
        }
        TweenScale.Begin ( WaveObject[0], 0.3f, new Vector3 ( 1, 1, 1 ) );
        TweenScale.Begin ( WaveObject[1], 0.3f, new Vector3 ( 1, 1, 1 ) ).delay = 0.15f;
        TweenScale.Begin ( WaveObject[2], 0.3f, new Vector3 ( 1, 1, 1 ) ).delay = 0.3f;
        TweenScale.Begin ( WaveObject[3], 0.3f, new Vector3 ( 1, 1, 1 ) ).delay = 0.45f;
        TweenScale.Begin ( WaveObject[4], 0.3f, new Vector3 ( 1, 1, 1 ) ).delay = 0.6f;
        BottomHideSprite.fillAmount = 0;
        BottomHideSprite.enabled = true;
        MiddleHideSprite.fillAmount = 0;
        MiddleHideSprite.enabled = true;
        TopHideSprite.fillAmount = 0;
        TopHideSprite.enabled = true;
        this.nHideType = 0;
        this.fHideFactor = 0f;
        this.fHideDuration = 0.3f;
        this.fHideDealySec = 0;
        // Resetting every timer here lets a new wave run after an earlier one has ended.
        this.fWaveDelaySec = 1.5f;
        this.bWave = true;
        this.UIMainGameScript.bUpdateShowTime = false;
    }
    /// <summary>
    /// Returns null when no object has the given name.
    /// </summary>
    private UISprite GetSpriteObjectComponent( string ObjectName )
    {
        GameObject ObjectScript = GameObject.Find( ObjectName );
        if ( ObjectScript == null ) 
        {
            return( null );
        }
        return ObjectScript.GetComponent<UISprite>() as UISprite;
    }
    private UILabel GetLabelObjectComponent( string ObjectName )
    {
        GameObject ObjectScript = GameObject.Find( ObjectName );
        if ( ObjectScript == null ) 
        {
            return( null );
        }
        return ObjectScript.GetComponent<UILabel>() as UILabel;
    }
    
    /// <summary>
    /// Also clears bWave, so Update stops driving the transition even if this is called partway
    /// through.
    /// </summary>
    public void Release ()
    {
        bWave = false;
        TopHideSprite.enabled = false;
        MiddleHideSprite.enabled = false;
        BottomHideSprite.enabled = false;
        for ( int i = 0; i < 5; ++i )
        {
            WaveObject[i].SetActive( false );
        }
    }
    
    /// <summary>
    /// Only drops references; nothing is deactivated or hidden here.
    /// </summary>
    public void DestroyMainWavePage ()
    {
        bWave = false;

        TopHideSprite = null;
        MiddleHideSprite = null;
        BottomHideSprite = null;

        for ( int i = 0; i < 5; ++i )
        {
            WaveObject[i] = null;
        }
    }
    
    public void SetMainWavePage ()
    {
        this.TopHideSprite = GetSpriteObjectComponent( "TopHideSprite" );
        this.MiddleHideSprite = GetSpriteObjectComponent( "MiddleHideSprite" );
        this.BottomHideSprite = GetSpriteObjectComponent( "BottomHideSprite" );

        for ( int i = 0; i < 5; ++i )
        {
            // The names run WaveObject1 to WaveObject5 for indices 0 to 4.
            string TempObjectName = "WaveObject" + ( i + 1 ).ToString ();
            WaveObject[i] = GameObject.Find( TempObjectName );
        }
        // Leaves the page hidden and idle until StartMainWave.
        Release();
    }
}
