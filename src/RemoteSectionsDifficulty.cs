/*
 * Parses the remote sections-difficulty parameter into section and difficulty pairs. Each record
 * is "difficulty:id,id,...", and each id maps to the SectionName value "section_<id>".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RemoteSectionsDifficulty : RemoteData<List<RemoteSectionsDifficulty.RemoteSectionInfo>>
{
    private const string SECTION_NAME_FORMAT = "section_{0}";

    public RemoteSectionsDifficulty() : base(GTMParameters.SectionsDifficulty)
	{
	}

    protected override void ParseRemoteData(string data)
    {
        // IsValid stays true even when records fail; failures are only logged.
        IsValid = true;
        Data = new List<RemoteSectionInfo>();

        //parsing: E:0,10,24,25,34;H:11,12,...
        data = data.TrimEnd(';');
        string[] difficulties = data.Split(';');
        foreach (var diff in difficulties)
        {
            try
            {
                //difficulty info: E:0,10,24,25,34
                string[] info = diff.Split(':');

                SectionDifficulty difficulty = (SectionDifficulty)Enum.Parse(typeof(SectionDifficulty), info[0]);
                string[] ids = info[1].Split(',');
                foreach (var id in ids)
                {
                    // For example, "E:0,10" adds section_0 and section_10 as E. An unknown id ends
                    // that record, but the ids before it stay in Data.
                    SectionName sectionName = (SectionName)Enum.Parse(typeof(SectionName), string.Format(SECTION_NAME_FORMAT, id));
                    Data.Add(new RemoteSectionInfo(sectionName, difficulty));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Error when parsing one of diffiluty in remote difficulties!");
            }

        }
    }

    [Serializable]
    public class RemoteSectionInfo
    {
        public RemoteSectionInfo(SectionName sectionName, SectionDifficulty difficulty)
        {
            this.sectionName = sectionName;
            this.difficulty = difficulty;
        }

        public SectionName sectionName;
        public SectionDifficulty difficulty;
    }
}
