/*
 * Parses the remote mascots order, a ';'-separated list of CharacterType names, into a character
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RemoteMascotsOrder : RemoteData<List<CharacterType>>
{
	public RemoteMascotsOrder() : base(GTMParameters.MascotsOrder)
	{
		
    }

    protected override void ParseRemoteData(string stringData)
    {
        IsValid = true;
        Data = new List<CharacterType>();

        try
        {
            // Trimming the trailing ';' avoids an empty name that would raise a spurious warning.
            stringData = stringData.TrimEnd(';');
            string[] mascots = stringData.Split(';');
            foreach (var mascot in mascots)
            {
                try
                {
                    CharacterType convertedMascot = (CharacterType)Enum.Parse(typeof(CharacterType), mascot);
                    Data.Add(convertedMascot);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(string.Format("Mascot \"{0}\" is not available in this app version!", mascot));
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Error when parsing remote mascotsOrder!");
            IsValid = false;
        }
    }
}
