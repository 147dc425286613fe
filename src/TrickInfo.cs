/*
 * Inspector data for a trick: animation id, dunk name as text and as an object, and an
 * achievement. DunkInfo adds the DunkType that TricksDB looks it up by.
 */
using UnityEngine;
using CrimsonPlugins;

[System.Serializable]
public class TrickInfo
{
    [SerializeField] int animationID;
    [SerializeField] string dunkNameString;
    [SerializeField] GameObject dunkName;
    [SerializeField] RCAchievement achievement;

    public int AnimationID { get { return animationID; } }
    public GameObject DunkName { get { return dunkName; } }
    public string DunkNameString { get { return dunkNameString; } }
    public RCAchievement Achievement { get { return achievement; } }
}

[System.Serializable]
public class DunkInfo : TrickInfo
{
    [SerializeField] DunkType type;
    public DunkType Type { get { return type; } }
}
