using UnityEngine;

/// <summary>
/// Answers the Tag Manager's values by key: through the native plugin on iOS builds, elsewhere
/// from GoogleTagEditorMode's editor values. A key with no value gives "" and 0.
/// </summary>
[RequireComponent(typeof(GoogleTagEditorMode))]
public class GoogleTagManagerPlugin : Singleton<GoogleTagManagerPlugin> {

    [SerializeField]
    private string containerId;

#if UNITY_IOS && !UNITY_EDITOR
    private const double TIMEOUT = 2.0;

    private GTMIOSProxy proxy;

    protected override void Awakened() {
        proxy = new GTMIOSProxy();
        proxy.Initialize(containerId, TIMEOUT, Debug.isDebugBuild);
    }

    public string GetString(string key) {
        return proxy.StringForKey(key);
    }

    public long GetLong(string key) {
        return proxy.LongForKey(key);
    }
#else
    public string GetString(string key) {
        GoogleTagEditorMode.Value value = GetComponent<GoogleTagEditorMode>().editorValues.Find(x => x.key == key);
        return value != null ? value.value : string.Empty;
    }

    public long GetLong(string key) {
        long number;
        long.TryParse(GetString(key), out number);
        return number;
    }
#endif
}
