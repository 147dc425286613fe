/*
 * Parses the remote difficulty-ranges parameter into progression steps, each with a difficulty and
 * a score range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RemoteDifficultyProgression : RemoteData<List<DifficultyProgression.DifficultyProgressionStep>>
{
    public RemoteDifficultyProgression() : base(GTMParameters.ProgressionDifficultyRanges)
    {
    }

    /// <summary>
    /// Position of each '-'-separated field within a record.
    /// </summary>
    private enum DifficultyProgressionFields
    {
        Difficulty,
        FromScore,
        ToScore
    }

    /// <summary>
    /// Format is "Difficulty-From-To;..." such as "E-0-10;H-11-30", using the
    /// SectionDifficulty names.
    /// </summary>
    protected override void ParseRemoteData(string data)
    {
        // A failing record is skipped and marks the whole result invalid, but steps from good
        // records stay in Data. For example, "E-0-10;X-5" keeps the E step with IsValid false.
        IsValid = true;
        Data = new List<DifficultyProgression.DifficultyProgressionStep>();

        // A trailing ';' is not trimmed. It yields an empty record, which fails to parse and marks
        // the data invalid.
        string[] records = data.Split(';');
        foreach (var record in records)
        {
            try
            {
                string[] fields = record.Split('-');
                var difficultyProgression = new DifficultyProgression.DifficultyProgressionStep();

                difficultyProgression.difficulty = (SectionDifficulty)Enum.Parse(typeof(SectionDifficulty), fields[(int)DifficultyProgressionFields.Difficulty]);
                difficultyProgression.fromScore = Int32.Parse(fields[(int)DifficultyProgressionFields.FromScore]);
                difficultyProgression.toScore = Int32.Parse(fields[(int)DifficultyProgressionFields.ToScore]);

                Data.Add(difficultyProgression);
            }
            catch (Exception e)
            {
                Debug.LogError("Error when parsing remote difficulty progression!");
                IsValid = false;
            }
        }
    }
}
