/*
 * Parses the remote mascot prices parameter, a ';'-separated list of integers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RemoteDrawPrice : RemoteData<List<int>>
{
    public RemoteDrawPrice() : base(GTMParameters.MascotPrices)
    {

    }

    protected override void ParseRemoteData(string data)
    {
        IsValid = true;
        Data = new List<int>();

        string[] prices = data.Split(';');
        foreach (var price in prices)
        {
            try
            {
                // A bad entry is dropped and sets IsValid false, and the later prices move up into
                // its slot. For example, "10;x;30" gives [10, 30].
                int convertedPrice = Int32.Parse(price);
                Data.Add(convertedPrice);
            }
            catch (Exception e)
            {
                Debug.LogError("Error when parsing remote mascot prices!");
                IsValid = false;
            }
        }

    }
}
