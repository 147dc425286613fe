/*
 * Base for remote settings: the constructor resets IsValid and Data, then lets the subclass parse
 * the given parameter text.
 */
using UnityEngine;

public abstract class RemoteData<T>
{
    public RemoteData(string GTMParameterValue)
    {
        IsValid = false;
        Data = default(T);
        ParseRemoteData(GTMParameterValue);
    }

    public bool IsValid { get; protected set; }
    public T Data { get; protected set; }

    protected abstract void ParseRemoteData(string data);
}
