/*
 * Holds the inspector list of dunk infos and the dunk order; Init publishes the static Instance.
 * The order decides which dunks count as available and which locked dunk comes next.
 */
using System.Collections.Generic;
using System.Linq;
using CrimsonPlugins;
using UnityEngine;

public class TricksDB : DBClass
{
    public static TricksDB Instance;

	public static DunkType[] defaultDunks = new DunkType[] { DunkType.Windmill, DunkType.Star, DunkType.Twine };
    public const bool isDemoMode = false;

    [SerializeField] List<DunkInfo> dunkInfos;
	[SerializeField] List<DunkType> dunksOrder;

    public override void Init()
    {
        Instance = this;
	}

    public DunkInfo GetDunkInfo(DunkType dunk)
    {
        // Returns null when no info has that type. With duplicates, the first match wins.
        return dunkInfos.FirstOrDefault((x) => x.Type == dunk);
    }

    public int GetTotalTricksCount()
    {
        return dunksOrder.Count;
    }

    public TrickInfo GetFirstNotUnlockedTrick()
    {
        return GetFirstNotUnlockedDunk();
    }

    TrickInfo GetFirstNotUnlockedDunk()
    {
        // Returns the first dunk in dunksOrder that PlayerData reports as locked, or null once all
        // are unlocked.
        foreach (var dunk in dunksOrder)
        {
            if (!Singleton<PlayerData>.Instance.IsDunkUnlocked(dunk))
            {
                return GetDunkInfo(dunk);
            }
        }
        return null;
    }

	public List<DunkType> GetAllAvailableDunks()
	{
		// Returns the serialized list itself, so a caller's changes alter dunksOrder.
		return dunksOrder;
	}

	/// <summary>
	/// Keeps the input's order and duplicates, dropping only dunks missing from dunksOrder.
	/// </summary>
	public List<DunkType> GetOnlyAvailableDunks(List<DunkType> dunksToFilter)
	{
		List<DunkType> availableDunks = new List<DunkType>();
		foreach (var dunkType in dunksToFilter) 
		{
			if (dunksOrder.Contains(dunkType))
			{
				availableDunks.Add(dunkType);
			}
		}
		return availableDunks;
    }
}
