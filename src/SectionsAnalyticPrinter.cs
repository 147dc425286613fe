/*
 * Keeps per-section entry and crash counts in PlayerPrefs and shows them as text. Each
 * SectionsAnalytic loads the saved string when it is built. CrashAt and EnterTo bump a section's
 * count, creating it at zero on first use, and then save the whole list. Records are stored as
 * "name-entered-kills" joined by ';'. The printer component builds a fresh instance each time it
 * is enabled and writes the table into its Text; each instance works only from the copy it loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class SectionsAnalyticPrinter : MonoBehaviour
{
    [SerializeField] Text text;

    void OnEnable() 
    {
        SectionsAnalytic analytics = new SectionsAnalytic();
        analytics.LogStatisticsToText(text);
    }
}

public class SectionsAnalytic
{
    /// <summary>
    /// One section's entry and crash counts.
    /// </summary>
    class SectionStatistics
    {
        public SectionName name;
        public int kills;
        public int enteredTimes;

        /// <summary>
        /// Takes kills before entered times, the reverse of the order in the saved string.
        /// </summary>
        public SectionStatistics(SectionName name, int kills, int enteredCount) 
        {
            this.name = name;
            this.kills = kills;
            enteredTimes = enteredCount;
        }

        public string GetStringToSave()
        {
            // For example, "section_3-5-2" means entered 5 times with 2 crashes.
            return string.Format("{0}-{1}-{2}", name.ToString(), enteredTimes.ToString(), kills.ToString());
        }

        public void IncrementKills()
        { 
            ++kills;
        }

        public void IncrementEnteredTimes()
        { 
            ++enteredTimes;
        }
    }

    List<SectionStatistics> statistics; 

    /// <summary>
    /// PlayerPrefs key for the whole statistics string.
    /// </summary>
    string STATISTICS = "sectionStatistics";

    public SectionsAnalytic()
    {
        Load();  
    }

    public void CrashAt(Section section)
    {
        SectionStatistics sectionStatistics = GetSectionStatistics(section.SectionName);
        sectionStatistics.IncrementKills();
        // Saves after every change, so counts persist with no separate flush step.
        Save();
    }

    public void EnterTo(Section section)
    {
        Debug.Log("Enter To " + section.SectionName);
        SectionStatistics sectionStatistics = GetSectionStatistics(section.SectionName);
        sectionStatistics.IncrementEnteredTimes();
        Save();
    }

    public void LogStatisticsToConsole()
    {
        Debug.Log("SectionName-EnteredTimes-Kills");
        foreach (var section in statistics)
        {
            Debug.Log(section.GetStringToSave());
        }
     }

    /// <summary>
    /// Writes a header line, then one line per section in list order, which is the order sections
    /// were first seen or loaded.
    /// </summary>
    public void LogStatisticsToText(Text text)
    {
        string statisticsString = string.Empty;
        statisticsString += "SectionName-EnteredTimes-Kills" + System.Environment.NewLine;
        foreach (var section in statistics)
        {
            statisticsString += section.GetStringToSave() + System.Environment.NewLine;
        }
        text.text = statisticsString;
    }

    /// <summary>
    /// A section with no record gets a zero record added, so the list grows only here and in
    /// ParseStatistics.
    /// </summary>
    SectionStatistics GetSectionStatistics(SectionName sectionName)
    {
        SectionStatistics sectionStatistics = statistics.FirstOrDefault(x => x.name == sectionName);
        if (sectionStatistics == null)
        {
            sectionStatistics = new SectionStatistics(sectionName, 0, 0);
            statistics.Add(sectionStatistics);
        }

        return sectionStatistics;
    }

    void Load()
    {
        if (PlayerPrefs.HasKey(STATISTICS))
        {
            string stringStatistics = PlayerPrefs.GetString(STATISTICS);
            ParseStatistics(stringStatistics);
        }
        else
        {
            statistics = new List<SectionStatistics>();
        }
    }

    void Save()
    {
        string stringToSave = GetStringToSave();
        PlayerPrefs.SetString(STATISTICS, stringToSave);
    }

    string GetStringToSave()
    {
        string stringToSave = string.Empty;
        foreach (var section in statistics)
        {
            stringToSave += section.GetStringToSave();
            stringToSave += ";";
        }
        // Drops the trailing ';' so loading gets no empty record. An empty list saves as an empty
        // string.
        if (stringToSave.Length > 0)
            stringToSave = stringToSave.Remove(stringToSave.Length - 1);
        return stringToSave;
    }

    /// <summary>
    /// A record that fails to parse is silently dropped. An empty saved string yields an empty
    /// list.
    /// </summary>
    void ParseStatistics(string statisticsString)
    {
        statistics = new List<SectionStatistics>();
        string[] records = statisticsString.Split(';');
        foreach (string record in records)
        {
            try
            {
                string[] sectionInfo = record.Split('-');

                SectionName sectionName = (SectionName) System.Enum.Parse(typeof(SectionName), sectionInfo[0]);
                int enteredTimes = int.Parse(sectionInfo[1]);
                int kills = int.Parse(sectionInfo[2]);

                // Arguments follow the constructor's order, kills before entered times.
                statistics.Add(new SectionStatistics(sectionName, kills, enteredTimes));
            }
            catch (System.Exception e)
            {

            }
        }
    }
}
