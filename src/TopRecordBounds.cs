/*
 * Reads lower and upper top-record bounds from the remote "lower;upper" parameter, falling back to
 * 60 and 80.
 */
using System;
using UnityEngine;

public class TopRecordBounds
{
    private const int DEFAULT_LOWER_BOUND = 60;
    private const int DEFAULT_UPPER_BOUND = 80;

    public TopRecordBounds()
    {
        string topRecordBoundsString = GTMParameters.TopRecordValues;
        ParseData(topRecordBoundsString);
    }

    private void ParseData(string data)
    {
        string[] values = data.Split(';');
        // If either value fails, both bounds fall back to the defaults. For example, "50;x" or
        // "50" gives 60 and 80.
        try
        {
            LowerBound = int.Parse(values[0]);
            UpperBound = int.Parse(values[1]);
        }
        catch (Exception e)
        {
            Debug.LogError("Error when parsing remote top record bounds!");
            UpperBound = DEFAULT_UPPER_BOUND;
            LowerBound = DEFAULT_LOWER_BOUND;
        }
    }

    public int LowerBound { get; private set; }

    public int UpperBound { get; private set; }
}
