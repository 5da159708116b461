using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class: a fresh engine for each test, the messages logged during it, and a
/// quick way to lay out objects as a scene would.
/// </summary>
public abstract class TestScene : IDisposable
{
    protected readonly List<string> logs = new List<string>();

    protected TestScene()
    {
        Engine.Reset();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
    }

    public void Dispose() => Engine.Reset();

    /// <summary>An active object with the given components, their Awake and OnEnable run.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>A component on a new inactive object: set its fields, then call Activate.</summary>
    protected static T Add<T>(string name = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    protected static T Activate<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }
}
