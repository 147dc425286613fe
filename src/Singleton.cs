using UnityEngine;

/// <summary>
/// The scene's one T, made on a new object when there is none, and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T> {

    private static T instance;

    public static T Instance {
        get {
            if(instance == null) {
                instance = FindObjectOfType<T>();
                if(instance == null) {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    private void Awake() {
        if(instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = (T)this;
        DontDestroyOnLoad(gameObject);
        Awakened();
    }

    protected virtual void Awakened() {
    }
}
