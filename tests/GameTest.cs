using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with empty PlayerPrefs and no playerdata.json, in a folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dir = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        PlayerPrefs.DeleteAll();
    }

    public virtual void Dispose() => Directory.Delete(dir, true);
}
