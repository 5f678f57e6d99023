/*
 * Plays the three loading-stage clips from Sound/GUISound/ on one AudioSource, one method per
 * stage, and loads each clip from Resources by its enum name on every call. It holds no
 * GameOptionManager and checks no effects option, so these clips play even when FX_Play is off.
 */
using UnityEngine;

public class LoadingGUISound : MonoBehaviour {

    //Field

    private enum GUISoundNameList
    {
        loading_sound01,    //음 ~
        loading_sound02,    //명언이 나오는 소리 orb1
        loading_sound03,    //vs
    }

    private const string strPath = "Sound/GUISound/";
    public AudioSource audioSource;
    private AudioClip SoundClip;

    //Method
    private void Start()
    {
    }

    public void PlayBlackSound()        //loading 단계 1 : Black 
    {
        audioSource.clip = SetGUISoundClip(GUISoundNameList.loading_sound01);
        audioSource.Play();
    }

    public void PlayTitleSound()        //loading 단계 2 : Tip Title
    {
        audioSource.clip = SetGUISoundClip(GUISoundNameList.loading_sound02);
        audioSource.Play();
    }

    public void PlayVSSound()            //loading 단계 3 : VS
    {
        audioSource.clip = SetGUISoundClip(GUISoundNameList.loading_sound03);
        audioSource.Play();
    }

    private AudioClip SetGUISoundClip(GUISoundNameList SelectClipName)
    {
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }
}
