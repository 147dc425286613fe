using System;

/// <summary>
/// Base of the offers: whether it can be shown, and Init with the callback for its click.
/// </summary>
public abstract class SimpleOffer
{
    public abstract bool IsAvailable { get; }

    public abstract void Init(Action onOfferClick);
}
