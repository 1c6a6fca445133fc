using System;
using System.IO;
using System.Reflection;
using SynoTec.GameMode;
using StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Engine state is static: each test starts from an empty engine and its own save file.</summary>
public abstract class StandInTest : IDisposable
{
    /// <summary>Game's static score event, which outlives a scene as it would outlive the engine's reset.</summary>
    protected static readonly FieldInfo UpdatedScores = typeof(Game).GetField("updatedScores", BindingFlags.Static | BindingFlags.NonPublic);

    protected StandInTest()
    {
        Engine.Reset();
        UpdatedScores.SetValue(null, null);
        ES3.filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".es3");
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(ES3.filePath);
    }
}
