/*
 * Picks a list of mascot prices once per install and keeps it in PlayerPrefs. On the first wake, a
 * player who already has score gets DEFAULT_VARIATION, while a player with no score gets a
 * weighted random pick from the remote experiment string. Either choice is saved immediately.
 * Later wakes only load the saved list, so the remote setting matters only on the first run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MascotPriceExperiment : Singleton<MascotPriceExperiment>
{
    private const string PREFS_IDENTIFIER = "MASCOT_PRICE_EXPERIMENT";
    private const char SEPARATOR = '-';

    private readonly List<int> DEFAULT_VARIATION = new List<int>()
                                                       {
                                                           20,
                                                           80,
                                                           200
                                                       };

    public List<int> Variation { get; private set; }

    protected override void Awakened()
    {
        if (!PlayerPrefs.HasKey(PREFS_IDENTIFIER))
        {
            // Only players with zero total score get a random variation; anyone with score stays
            // on the default prices.
            if (Singleton<PlayerData>.Instance.GetTotalScore() > 0)
            {
                Variation = DEFAULT_VARIATION;
            }
            else
            {
                Variation = GetRandomVariation(GTMParameters.MascotPriceExperiment);
            }
            SaveVariation();
        }
        else
        {
            LoadVariation();
        }
    }

    private List<int> GetRandomVariation(string weightsText)
    {
        // Empty or null remote text falls back to the default prices, and so does any exception
        // during parsing or the weighted pick.
        if (weightsText == null || weightsText.Length == 0)
        {
            return DEFAULT_VARIATION;
        }

        try
        {
            var experimentData = GetParsedExperimentData(weightsText, DEFAULT_VARIATION);
            return experimentData.RandomWithProbability();
        }
        catch (Exception e)
        {
            return DEFAULT_VARIATION;
        }
    }

    /// <summary>
    /// Each ';' record is "prices:weight", with the prices split on '-'. For example,
    /// "20-80-200:50;40-100-300:50" gives two equally weighted lists. A failing record is logged
    /// and skipped, and if none survive, the default list is used with weight 100.
    /// </summary>
    private List<ObjectWithProbability<List<int>>> GetParsedExperimentData(string text, List<int> defaultValue)
    {
        // Trimming the trailing ';' keeps it from producing an empty record, which would fail and
        // be logged.
        text = text.TrimEnd(';');
        string[] records = text.Split(';');

        List<ObjectWithProbability<List<int>>> experimentData = new List<ObjectWithProbability<List<int>>>();

        foreach (var record in records)
        {
            try
            {
                string[] recordKeyValue = record.Split(':');

                List<int> value = recordKeyValue[0].Split<int>(SEPARATOR);
                ObjectWithProbability<List<int>> element = new ObjectWithProbability<List<int>>(value, Int32.Parse(recordKeyValue[1]));
                experimentData.Add(element);
            }
            catch (Exception e)
            {
                Debug.LogError("something gone wrong");
            }
        }
        if (experimentData.Count == 0)
        {
            experimentData.Add(new ObjectWithProbability<List<int>>(defaultValue, 100f));
        }
        return experimentData;
    }

    private void SaveVariation()
    {
        // Stored with the same '-' separator that LoadVariation splits on.
        PlayerPrefs.SetString(PREFS_IDENTIFIER, Variation.ToString(SEPARATOR));
    }

    private void LoadVariation()
    {
        string variationText = PlayerPrefs.GetString(PREFS_IDENTIFIER);
        Variation = variationText.Split<int>(SEPARATOR);
    }
}
