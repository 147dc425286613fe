/*
 * A SimpleOffer that always reports itself available and ignores the click callback passed to
 * Init.
 */
using System;

public class AlwaysAvailableOffer : SimpleOffer
{
    public AlwaysAvailableOffer()
    {
    }

    public override bool IsAvailable
    {
        get
        {
            return true;
        }
    }

    public override void Init(Action onOfferClick)
    {
    }
}
