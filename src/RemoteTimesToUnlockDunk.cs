/*
 * Parses the remote times-to-dunk-unlock parameter, a ';'-separated list of numbers, into floats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RemoteTimesToUnlockDunk : RemoteData<List<float>>
{
    public RemoteTimesToUnlockDunk() : base(GTMParameters.TimesToDunkUnlock)
    {
       
    }

    /// <summary>
    /// Values use a decimal point whatever the device locale.
    /// </summary>
    protected override void ParseRemoteData(string data)
    {
        IsValid = true;
        Data = new List<float>();

        // A trailing ';' is not trimmed: the empty value fails and sets IsValid false. A bad value
        // is skipped, so later times move up one place.
        string[] values = data.Split(';');
        foreach (var stringValue in values)
        {
            try
            {
                float floatValue = float.Parse(stringValue, CultureInfo.InvariantCulture);
                Data.Add(floatValue);
            }
            catch (Exception e)
            {
                Debug.LogError("Error when parsing remote times to dunk unlock!");
                IsValid = false;
            }
        }
    }
}
