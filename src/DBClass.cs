/*
 * Base for scene databases that a DBsInitializer sets up through Init.
 */
using UnityEngine;

public abstract class DBClass : MonoBehaviour
{
    public abstract void Init();
}
