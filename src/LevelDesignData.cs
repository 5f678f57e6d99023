/*
 * Serializable level record: pattern list, delay seconds, maximum pattern count.
 */
using UnityEngine;

[System.Serializable]
public class LevelDesignData {
    public int[] LevelPatternList;
    public float PatternDealySec;
    public int MaxPatternCount;
}
