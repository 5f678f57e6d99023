/*
 * Plays two player effect clips, Heal and Relay, loaded by enum name from Sound/player/ onto one
 * AudioSource, each only when the GameOptionManager's FX_Play flag is set. Start must run first:
 * it finds MainRoot and GameOptionInfomation by name and subscribes to MainRoot's scene-event
 * change, so that SoundClip, the last loaded clip, is cleared on the None and MainSelectScene
 * reasons.
 */
using UnityEngine;

public class PlayerEffectSound : MonoBehaviour {

    //Field

    private enum PlayerEffectSoundNameList
    {
        Heal = 0,       // 정화주문서 쓸때 소리
        /// <summary>
        /// Explicit values match the implicit ones; only the member names matter for loading, so
        /// Relay loads Sound/player/Relay.
        /// </summary>
        Relay = 1,      // 진행자가 지나가는 소리
    }

    private const string strPath = "Sound/player/";

    private GameOptionManager OptionManagerScript;
    private MainRoot MainRootScript;

    private AudioClip SoundClip;
    public AudioSource audioSource;

    //Method
    private void Start()
    {
        GameObject MainRootObject = GameObject.Find("MainRoot");
        MainRootScript = MainRootObject.GetComponent<MainRoot>();

        GameObject GameOptionInfomationObject = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = GameOptionInfomationObject.GetComponent<GameOptionManager>();

        MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;
    }

    void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
    {
        switch (reason)
        {
            case MainRoot.SceneEventChangeReason.None:
                {
                    if (SoundClip != null)
                        this.SoundClip = null;

                }
                break;

            case MainRoot.SceneEventChangeReason.MainSelectScene:
                {
                    if (SoundClip != null)
                        this.SoundClip = null;
                }
                break;
        }
    }

    public void PlayHealSound()
    {
        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetGUISoundClip(PlayerEffectSoundNameList.Heal);
            audioSource.Play();
        }
    }

    public void PlayRelaySound()
    {
        // Because both methods share one AudioSource, Relay interrupts a Heal that is still
        // playing, and the reverse.
        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetGUISoundClip(PlayerEffectSoundNameList.Relay);
            audioSource.Play();
        }
    }

    private AudioClip SetGUISoundClip(PlayerEffectSoundNameList SelectClipName)
    {
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }    
}
