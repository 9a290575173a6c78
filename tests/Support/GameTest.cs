using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins from an empty world with its own data folder; the game's singletons kept in static
/// fields are dropped, as a fresh start of the player would.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest() => Restart();

    /// <summary>A later start of the game on the same saved data.</summary>
    protected void Restart()
    {
        Engine.Reset(DataPath);
        foreach (var type in typeof(InitData).Assembly.GetTypes())
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly && f.FieldType.Assembly == type.Assembly && !f.FieldType.IsEnum && !f.FieldType.IsValueType)
                    f.SetValue(null, null);
    }

    protected static string[] Errors() => Engine.Log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).ToArray();

    public void Dispose()
    {
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
