/*
 * Serializable reward holding an array of entries, each a name with an integer value.
 */
using UnityEngine;

[System.Serializable]
public class MPReward 
{
    public MPRewardStuff[] Stuff;
}
    [System.Serializable]
    public class MPRewardStuff
    {
        public string stuffName;
        public int stuffValue;
    }
