/*
 * Plays an Inspector-assigned breathing clip quietly once at Start and again every 20 seconds
 * while MainRoot reports the MainSelectScene state, all on one AudioSource.
 */
using UnityEngine;

public class OpeningBreathSound : MonoBehaviour {

    //Field
    public AudioSource audioSource;   
    public AudioClip BreathSoundClip;

    //쉬는 시간
    private float fSoundDealySec;

    //Scene변경할 때 쓰는 변수
    private bool bCloseSound;
    private MainRoot MainRootScript;

    //Method
    private void Start()
    {
        GameObject MainRootObject = GameObject.Find("MainRoot");
        MainRootScript = MainRootObject.GetComponent<MainRoot>();

        fSoundDealySec = 0.0f;
        BreathSoundPlay();
    }

    private void OnDestroy()
    {
        BreathSoundClip = null;
    }

    private void Update()
    {
        if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainSelectScene)
        {
            // The timer only advances in MainSelectScene and is not reset outside it, so leaving
            // at 15 s and returning replays the clip after 5 more seconds.
            fSoundDealySec += Time.smoothDeltaTime;
            if (fSoundDealySec >= 20.0f)
            {
                fSoundDealySec = 0.0f;
                BreathSoundPlay();
            }
        }
    }

    public void BreathSoundPlay()
    {
        audioSource.loop = false;
        // Volume is forced to 0.04 on every play, overriding any other volume set on this
        // AudioSource.
        audioSource.volume = 0.04f;
        audioSource.clip = BreathSoundClip;
        audioSource.Play();
    }

    public void StopBreathSound()
    {
        audioSource.loop = false;
        bCloseSound = true;
    }

    public void InstantStopSound()
    {
        audioSource.loop = false;
        audioSource.Stop();
    }    
}
