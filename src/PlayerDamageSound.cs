/*
 * Plays the player's damage clip, loaded from Resources at Sound/player/PC_Damage, when the
 * FX_Play option is on. Start locates MainRoot and GameOptionInfomation by name and subscribes to
 * MainRoot's scene-event change, whose handler drops the component's stored clip reference.
 */
using UnityEngine;

public class PlayerDamageSound : MonoBehaviour {

    //Field
    private enum PlayDamageSoundNameList
    {
        PC_Damage = 0,      // 플레이어가 데미지 맞는 소리 파일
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
        // Only None and MainSelectScene clear SoundClip; other reasons fall through the switch and
        // change nothing. audioSource.clip still references the clip after this.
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

    public void PlayDamageSound()
    {
        if (OptionManagerScript.FX_Play)
        {
            audioSource.clip = SetGUISoundClip(PlayDamageSoundNameList.PC_Damage);
            audioSource.Play();
        }
    }

    private AudioClip SetGUISoundClip(PlayDamageSoundNameList SelectClipName)
    {
        // Sets SoundClip as a side effect, and that field is what the scene-event handler later
        // clears; the clip is loaded anew on each call.
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }
}
