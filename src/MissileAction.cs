/*
 * Moves a projectile each frame along a direction set by the caller, holding it at height 2, and
 * destroys it when its lifetime runs out, when it touches an object tagged "Player", or when
 * MainRoot raises certain main-game events. Start finds the MainRoot, option and tutorial objects
 * by name, subscribes to MainRoot's events, and plays the clip if effects are enabled. Every
 * removal path calls ReleaseEvent before Destroy so that MainRoot drops its handlers. In the
 * tutorial scene, a missile that ends without hitting the player sets the tutorial's fireball
 * success event.
 */
using UnityEngine;

public class MissileAction : MonoBehaviour
{
    private MainRoot MainRootScript;
    private GameOptionManager OptionManagerScript;
    private UITutorial UITutorialScript;
    /// <summary>
    /// Subtracted from the position each frame, so it points from the destination back toward the
    /// missile.
    /// </summary>
    private Vector3 TargetPosition; //direction vector
    private bool bDestroy = false;
    private bool bHit = false;
    public AudioSource audioSource;
    public AudioClip MissileClip;
    public float MissileSpeed = 1.0f;
    /// <summary>
    /// Remaining lifetime in seconds, counted down by Time.smoothDeltaTime in Update.
    /// </summary>
    public float DestroyTime = 4.0f;
    private int MissileHitDamage;
    private void Start()
    {
        GameObject _MainRoot = GameObject.Find("MainRoot");
        MainRootScript = _MainRoot.GetComponent<MainRoot>();

        GameObject _OptionManager = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = _OptionManager.GetComponent<GameOptionManager>();

        GameObject _TutorialManager = GameObject.Find("TutorialGUI");
        UITutorialScript = _TutorialManager.GetComponent<UITutorial>();

        MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = MissileClip; 
            audioSource.loop = false;
            audioSource.Play();
        }

        
    }

    public void ReleaseEvent()
    {
        // Removing a freshly built delegate works because delegates compare equal when their
        // target and method match.
        MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
        MainRootScript.ActiveSceneEventChanged -= new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);
    }


    void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
    {
    }

    void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
    {
        switch (reason)
        {
            case MainRoot.MainGameEventChangeReason.MainBattle: 
            case MainRoot.MainGameEventChangeReason.LeadGameWait:
            case MainRoot.MainGameEventChangeReason.Success:
                {
                    if (this.gameObject != null)
                    {
                        ReleaseEvent();
                        Destroy(this.gameObject);
                    }
                }
                break;
                
        }

    }

    void Instance_ActiveGameItemUseEventChanged(object sender, PlayerManager.GameItemUseEventReason reason)
    {

    }

    private void Update()
    {
        // In any other scene the missile neither moves nor counts down its lifetime.
        if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene && MainRoot.MainSceneEventReason !=
            MainRoot.SceneEventChangeReason.TutorialScene)
            return;

        if (bDestroy)
        {
            if (this.gameObject != null)
            {
                if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene && bHit == false)
                {
                    UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFireballSuccess;
                }
                ReleaseEvent();
                Destroy(this.gameObject);
            }
        }
        else
        {
            MovePlay();
            DestroyTime -= Time.smoothDeltaTime;

            // With the default lifetime of 4, this fires after about 2.5 seconds and is reassigned
            // every frame after that.
            if (DestroyTime - 1.5f <= 0 && MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene && bHit == false)
            {
                UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFireballSuccess;
            }

            if (DestroyTime <= 0)
            {
                if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene && bHit == false)
                {
                    UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialFireballSuccess;
                }
                ReleaseEvent();
                Destroy(this.gameObject);
            }
        }
    }

    public void MovePlay()
    {
        float moveSpeed = MissileSpeed;
        float delta = moveSpeed * Time.smoothDeltaTime;

        // For example, with direction (1,0,0), speed 1 and a 0.02 s frame, x drops by 0.02.
        transform.position -= TargetPosition * delta;

        Vector3 vcPos = transform.position;
        // Pins the height to 2 regardless of any vertical part of the direction.
        vcPos.y = 2.0f;
        transform.position = vcPos;

        Vector3 v = transform.position - new Vector3(0,0,0);

        float value = v.magnitude; // distance

        if (value <= 1.6f)
        {
            bDestroy = true;
        }
    }


    public void SetTargetPosition(Vector3 vcTarget)
    { 
        Vector3 vcDest = vcTarget;
        // Flattening the target to the missile's height keeps the direction horizontal. For
        // example, a missile at (4,2,0) aimed at (0,0,0) gives (1,0,0), so x decreases each frame.
        vcDest.y = this.gameObject.transform.position.y;
        Vector3 v = this.gameObject.transform.position - vcDest;

        v.Normalize();

        TargetPosition = v;
    }

    public void SetDirection(Vector3 dir)
    {
        // Stored without normalizing, so its length scales the speed. Because MovePlay subtracts
        // it, pass the reverse of the travel direction.
        TargetPosition = dir;
    }

    public void SetMissileDamage(int nDamage)
    {
        MissileHitDamage = nDamage;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            GameObject _Player = GameObject.Find("Player");
            PlayerManager playerScript = _Player.GetComponent<PlayerManager>();
            // Uses the value from SetMissileDamage, or 0 if it was never set.
            playerScript.UpdateMissileDamage(MissileHitDamage); 

            bDestroy = true; // object destroy
            // Marks the hit so that no tutorial success is reported for this missile.
            bHit = true;
            ReleaseEvent();
            Destroy(this.gameObject);
        }
    }
}
