using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins from an empty world with its own data folder; the game's singletons kept in static
/// fields are dropped, as a fresh start of the player would.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest() => Restart();

    /// <summary>A later start of the game on the same saved data: the game's static fields take their starting
    /// values again (their initializers are run anew).</summary>
    protected void Restart()
    {
        Engine.Reset(DataPath);
        foreach (var type in typeof(InitData).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            var rerun = new DynamicMethod("cctor", null, null, type, true);
            var il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            try { rerun.Invoke(null, null); } catch (TargetInvocationException) { }
        }
    }

    protected static string[] Errors() => Engine.Log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).ToArray();

    public void Dispose()
    {
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
