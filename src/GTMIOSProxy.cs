/*
 * Thin wrapper over native functions linked into the app binary through "__Internal", the way iOS
 * builds link plugins. Each public method passes its arguments straight to the matching extern and
 * returns the result unchanged. The wrapper keeps no state and makes no checks of its own.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GTMIOSProxy
{
	/// <summary>
	/// These bindings resolve only where native code with these exact symbol names is linked into
	/// the player. Anywhere else the call fails with an entry point or DLL not found exception.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _Initialize(string containerId, double timeout, bool isDebug);

	[DllImport ("__Internal")]
	private static extern string _StringForKey(string key);

	[DllImport ("__Internal")]
	private static extern bool _BoolForKey(string key);

	[DllImport ("__Internal")]
	private static extern double _DoubleForKey (string key);

	[DllImport ("__Internal")]
	private static extern long _LongForKey (string key);

	[DllImport ("__Internal")]
	private static extern void _PushValueToDataLayer (string key, string value);

	[DllImport ("__Internal")]
	private static extern void _Refresh ();

	[DllImport ("__Internal")]
	private static extern bool _IsDefault ();

	[DllImport ("__Internal")]
	private static extern string _GetValueFromDataLayer (string key);

	[DllImport ("__Internal")]
	private static extern double _LastRefreshTime ();

	public void Initialize(string containerId, double timeout, bool isDebug)
	{
		_Initialize (containerId, timeout, isDebug);
	}

	public string StringForKey(string key)
	{
		return _StringForKey (key);
	}

	public bool BoolForKey(string key)
	{
		return _BoolForKey (key);
	}

	public double DoubleForKey(string key)
	{
		return _DoubleForKey (key);
	}

	public long LongForKey(string key)
	{
		return _LongForKey (key);
	}

	public void PushValueToDataLayer (string key, string value)
	{
		_PushValueToDataLayer (key, value);
	}

	// Initiates a call to the Google Tag Manager backend, retrieves the very latest for every value in the container.
	public void Refresh()
	{
		_Refresh ();
	}

	public bool IsDefault()
	{
		return _IsDefault ();
	}

	public string GetValueFromDataLayer (string key)
	{
		return _GetValueFromDataLayer (key);
	}

	// Returns Unix time stamp of the last container refresh
	public double LastRefreshTime()
	{
		return _LastRefreshTime();
	}

}
