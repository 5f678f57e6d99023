/*
 * Plays the player's damage voice clip from Sound/player/PC_DamageVoice, gated on the FX_Play
 * option of the GameOptionManager found in Start. The same Start also subscribes to MainRoot's
 * scene-event change, whose handler forgets the last loaded clip on the None and MainSelectScene
 * reasons.
 */
using UnityEngine;

public class PlayerVoiceSound : MonoBehaviour {

    //Field
    private enum PlayerVoiceSoundNameList
    {
        PC_DamageVoice  = 0,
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

        // Because the subscription happens in Start, scene events raised before this component's
        // Start are not seen.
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

    public void PlayDamageVoiceSound()
    {
        // When FX_Play is off the call does nothing, and SoundClip keeps its previous value.
        if (OptionManagerScript.FX_Play)
        {
            // Each call reloads the clip through Resources, so the handler clearing SoundClip does
            // not stop later plays from working.
            audioSource.clip = SetGUISoundClip(PlayerVoiceSoundNameList.PC_DamageVoice);
            audioSource.Play();
        }
    }

    private AudioClip SetGUISoundClip(PlayerVoiceSoundNameList SelectClipName)
    {
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }
}
