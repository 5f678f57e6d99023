/*
 * Holds three public on-by-default flags for music, effects and vibration.
 */
using UnityEngine;

public class GameOptionManager : MonoBehaviour {

    public bool BGM_Play = true;
    public bool FX_Play = true;
    public bool Vibration = true;
}
