using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene afresh, its asset server being stubs/assets.
public abstract class SceneTest : IDisposable
{
    protected readonly string dataPath = Directory.CreateTempSubdirectory("persistentData").FullName;

    protected SceneTest()
    {
        string assets = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/assets"));
        Scene.Start("file://" + assets + "/", dataPath);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static bool Sent(string call) { return Host.Lines.Contains("Android: currentActivity." + call); }

    protected static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

    public void Dispose() { Directory.Delete(dataPath, true); }
}
