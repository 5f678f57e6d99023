/*
 * Handles a three-button menu popup. SetMainMenuPage looks up the popup, its buttons and their
 * sprites by name. The Press and Release handlers swap each button between a pressed and a normal
 * image. Each Click handler plays a sound, disables every collider, records whether the choice
 * leaves the game, and slides the buttons out. When the last slide tween finishes it calls
 * OnDestroyMainMenuPage, which hands off to the GUI manager. DestroyMainMenuPage changes the scene
 * or game state according to the recorded choice and drops the object references.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour
{
    private MainRoot MainRootScript = null;
    private GameGUIManager GUIManagerScript = null;

    /// <summary>
    /// Null until SetMainMenuPage runs and again after DestroyMainMenuPage, so the click handlers,
    /// which use these without checks, need SetMainMenuPage to have run for the current popup.
    /// </summary>
    private GameObject MainMenuPopupObject = null;
    private GameObject MainMenuRestartObject = null;
    private GameObject MainMenuResumeObject = null;
    private GameObject MainMenuSceneObject = null;
    private GameObject MainMenuPopCollider = null;

    private UISprite MainMenuResumeSprite = null;
    private UISprite MainMenuRestartSprite = null;
    private UISprite MainMenuSceneSprite = null;

    /// <summary>
    /// Set to false by Resume and to true by Scene and Restart; DestroyMainMenuPage reads it to
    /// choose between returning to the game scene and leaving for the select scene.
    /// </summary>
    private bool    bMainSelect = false;

    // Use this for initialization
    void Start ()
    {
        // Both lookups assume the named objects exist, since GetComponent is called on the result
        // without a null check.
        GameObject ObjectScript = GameObject.Find( "BWDGUIManager" );
        this.GUIManagerScript = ObjectScript.GetComponent<GameGUIManager>() as GameGUIManager;

        GameObject MainRootScriptObject = GameObject.Find( "MainRoot" );
        this.MainRootScript = MainRootScriptObject.GetComponent<MainRoot>() as MainRoot;

        Debug.Log("MainMenu");
    }

    /// <summary>
    /// Returns null instead of throwing when no object has the given name; a missing sprite only
    /// shows up when a Press or Release handler uses it.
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
    private void OnMovingMainMenu ()
    {
        // Each button keeps its y and z and slides to a new x. Resume starts at once, Restart
        // after 0.1 s and Scene after 0.2 s, each taking 0.15 s, so the Scene tween ends last, at
        // about 0.35 s.
        Vector3 ResultPosition = this.MainMenuResumeObject.transform.localPosition;
        ResultPosition.x = 900;
        TweenPosition tweenPosition = TweenPosition.Begin ( MainMenuResumeObject, 0.15f, ResultPosition );
        tweenPosition.delay = 0.0f;

        ResultPosition = this.MainMenuRestartObject.transform.localPosition;
        ResultPosition.x = 800;
        TweenPosition tweenPosition1 = TweenPosition.Begin ( MainMenuRestartObject, 0.15f, ResultPosition );
        tweenPosition1.delay = 0.1f;

        ResultPosition = this.MainMenuSceneObject.transform.localPosition;
        ResultPosition.x = 700;
        TweenPosition tweenPosition2 = TweenPosition.Begin ( MainMenuSceneObject, 0.15f, ResultPosition );
        tweenPosition2.delay = 0.2f;
        // Only the last-finishing tween carries the completion message, so teardown waits until
        // all three buttons have moved.
        tweenPosition2.eventReceiver = this.gameObject;
        tweenPosition2.callWhenFinished = "OnDestroyMainMenuPage";
    }
    public void OnResumeClick ()
    {
        GameObject ObjectScript = GameObject.Find( "GUISound" );
        GUISound SoundScript = ObjectScript.GetComponent<GUISound>() as GUISound;
        SoundScript.PlayMainSceneGUIRockClickSound();

        // Disabling every collider, including the popup's own, stops further clicks from starting
        // a second slide-out while this one runs.
        MainMenuPopCollider.collider.enabled = false;
        MainMenuRestartObject.collider.enabled = false;
        MainMenuResumeObject.collider.enabled = false;
        MainMenuSceneObject.collider.enabled = false;
        this.bMainSelect = false;
        OnMovingMainMenu ();
    }
    public void OnResumePress ()
    {
        // MakePixelPerfect resizes the sprite to the new image's native size, so the pressed and
        // normal images may differ in size.
        this.MainMenuResumeSprite.spriteName = "menu_resume2";
        this.MainMenuResumeSprite.MakePixelPerfect();
    }
    
    public void OnResumeRelease ()
    {
        this.MainMenuResumeSprite.spriteName = "menu_resume";
        this.MainMenuResumeSprite.MakePixelPerfect();
    }
    
    public void OnSceneClick ()
    {
        GameObject ObjectScript = GameObject.Find( "GUISound" );
        GUISound SoundScript = ObjectScript.GetComponent<GUISound>() as GUISound;
        SoundScript.PlayMainSceneGUIRockClickSound();

        MainMenuPopCollider.collider.enabled = false;
        MainMenuRestartObject.collider.enabled = false;
        MainMenuResumeObject.collider.enabled = false;
        MainMenuSceneObject.collider.enabled = false;
        this.bMainSelect = true;
        OnMovingMainMenu ();

        // Scene sets StartRankType to 0 and Restart sets it to 1; apart from that the two clicks
        // behave the same here.
        this.GUIManagerScript.StartRankType = 0;
    }
    
    public void OnScenePress ()
    {
        this.MainMenuSceneSprite.spriteName = "menu_main2";
        this.MainMenuSceneSprite.MakePixelPerfect();
    }
    
    public void OnSceneRelease ()
    {
        this.MainMenuSceneSprite.spriteName = "menu_main";
        this.MainMenuSceneSprite.MakePixelPerfect();
    }
    
    public void OnRestartClick ()
    {
        GameObject ObjectScript = GameObject.Find( "GUISound" );
        GUISound SoundScript = ObjectScript.GetComponent<GUISound>() as GUISound;
        SoundScript.PlayMainSceneGUIRockClickSound();

        MainMenuPopCollider.collider.enabled = false;
        MainMenuRestartObject.collider.enabled = false;
        MainMenuResumeObject.collider.enabled = false;
        MainMenuSceneObject.collider.enabled = false;
        this.bMainSelect = true;
        OnMovingMainMenu ();

        this.GUIManagerScript.StartRankType = 1;
    }
    
    public void OnRestartPress ()
    {
        this.MainMenuRestartSprite.spriteName = "menu_restart2";
        this.MainMenuRestartSprite.MakePixelPerfect();
    }
    
    public void OnRestartRelease ()
    {
        this.MainMenuRestartSprite.spriteName = "menu_restart";
        this.MainMenuRestartSprite.MakePixelPerfect();
    }
    
    /// <summary>
    /// Invoked by name through the tween's callWhenFinished.
    /// </summary>
    public void OnDestroyMainMenuPage ()
    {
        this.GUIManagerScript.OnDestroyMainMenuPopup ();
    }

    public void DestroyMainMenuPage ()
    {
        // When leaving, the Player object's character is destroyed and the main game is reported
        // as Success before the switch to the select scene; Resume instead switches back to the
        // main game scene.
        if ( bMainSelect == true )
        {
            GameObject PlayerObjectScript = GameObject.Find( "Player" );
            PlayerManager PlayerManagerScript = PlayerObjectScript.GetComponent<PlayerManager>() as PlayerManager;
            PlayerManagerScript.DestoryCharacter();

            this.MainRootScript.OnActiveMainGameEventChanged ( MainRoot.MainGameEventChangeReason.Success );
            this.MainRootScript.OnActiveSceneEventChanged ( MainRoot.SceneEventChangeReason.MainSelectScene );
        }
        else
        {
            this.MainRootScript.OnActiveSceneEventChanged ( MainRoot.SceneEventChangeReason.MainGameScene );
        }
        MainMenuPopupObject = null;
        MainMenuRestartObject = null;
        MainMenuResumeObject = null;
        MainMenuSceneObject = null;
        MainMenuPopCollider = null;
    }
    
    public void SetMainMenuPage ()
    {
        this.MainMenuPopupObject = GameObject.Find( "MainMenuPopupObject" );
        this.MainMenuRestartObject = GameObject.Find( "MainMenuRestartObject" );
        this.MainMenuResumeObject = GameObject.Find( "MainMenuResumeObject" );
        this.MainMenuSceneObject = GameObject.Find( "MainMenuSceneObject" );
        this.MainMenuPopCollider = GameObject.Find( "MainMenuPopCollider" );
        
        this.MainMenuResumeSprite = GetSpriteObjectComponent( "MainMenuResumeSprite" );
        this.MainMenuRestartSprite = GetSpriteObjectComponent( "MainMenuRestartSprite" );
        this.MainMenuSceneSprite = GetSpriteObjectComponent( "MainMenuSceneSprite" );
    }
}
