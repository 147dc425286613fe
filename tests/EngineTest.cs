/*
 * Gives every test the same start. Parallel runs are turned off because the engine host, screen
 * size and debug flag are static. Each test gets its own temporary data folder, which Dispose
 * deletes after resetting the host.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine and an empty persistentDataPath for each test.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        Screen.width = 1080;
        Screen.height = 1920;
        Debug.isDebugBuild = false;
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static T Add<T>(string name = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        // A null parent leaves the object at the root, and false keeps its local placement.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }
}
