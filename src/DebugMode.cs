/*
 * Component that destroys its own GameObject outside debug builds; its Update does nothing.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour
{
    public DebugMode()
    {
    }

    private void Awake()
    {
        if (!Debug.isDebugBuild)
        {
            Destroy(gameObject);
            return;
        }
    }

    private void Update()
    {
    }
}
