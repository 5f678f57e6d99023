/*
 * Plays looping score and gold-score sounds and a one-shot clip on one shared AudioSource, each
 * clip loaded on demand from Resources under Sound/GUISound/ by its enum member's name. Start must
 * run first to find the GameOptionInfomation object, since every play method reads its FX_Play
 * flag and returns silently when it is off; the stop methods skip that check.
 */
using UnityEngine;

public class AddGUISound : MonoBehaviour {

    //Field

    private enum AddGUISoundNameList
    {
        ScoringSound = 0,      //게임 Score 
        GoldScoringSound,    //Gold Score
        loading_sound03,
    }

    private const string strPath = "Sound/GUISound/";
    private GameOptionManager OptionManagerScript;
    private AudioClip SoundClip;
    public AudioSource audioSource;
    /*loading 단계 별 사운드 파일 리스트
     1. 음 ~ Black Sound : 음 ~ 숨쉬는 소리
     2. loading_sound02 : 명언이 나오는 소리 orb1
     3. loading_sound03 : vs
    */
    //Method
    private void Start()
    {
        GameObject GameOptionInfomationObject = GameObject.Find("GameOptionInfomation");
        OptionManagerScript = GameOptionInfomationObject.GetComponent<GameOptionManager>();
    }

    public void ScorePlaySound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.loop = true;
        // With loop set, this clip repeats until a stop method runs or another clip replaces it.
        audioSource.clip = SetGUISoundClip(AddGUISoundNameList.ScoringSound);
        audioSource.Play();
    }

    public void ScoreStopSound()
    {
        audioSource.clip = null;
        audioSource.loop = false;
        audioSource.Stop();
    }

    public void GoldScoringPlaySound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        audioSource.loop = true;
        audioSource.clip = SetGUISoundClip(AddGUISoundNameList.GoldScoringSound);
        audioSource.Play();
    }

    public void GoldScoringStopSound()
    {
        audioSource.clip = null;
        audioSource.loop = false;
        audioSource.Stop();
    }

    public void PlayGunSound()
    {
        if (!OptionManagerScript.FX_Play)
            return;

        // Loop is left as the last method set it: right after ScorePlaySound this clip repeats,
        // and after a stop method it plays once.
        audioSource.clip = SetGUISoundClip(AddGUISoundNameList.loading_sound03);
        audioSource.Play();
    }

    private AudioClip SetGUISoundClip(AddGUISoundNameList SelectClipName)
    {
        SoundClip = Resources.Load(strPath + SelectClipName, typeof(AudioClip)) as AudioClip;
        return SoundClip;
    }
}
