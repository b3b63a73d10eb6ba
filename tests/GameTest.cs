using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh process would: a fresh engine, the game's statics at their initial values
/// and a fresh, empty save folder; it starts the game the way the program does: the first scene's
/// object (example/FirstScene.prefab), then frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath;

    protected GameTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "beartest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        EngineLoop.Reset();
        ResetGameStatics();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>Starts the game: the first scene's object, then one frame (Unity's Start).</summary>
    protected static BearMainController StartGame()
    {
        Program.CreateFirstScene();
        EngineLoop.Step();
        return BearMainController.s_bearMainController;
    }

    protected static byte ProcessState
    {
        get { return BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory; }
    }

    /// <summary>Runs frames until the lobby is up and the loading screen has finished.</summary>
    protected static void RunToLobby()
    {
        bool reached = EngineLoop.RunUntil(() =>
        {
            CGController cg = CGController.Instance;
            if (cg != null && cg.m_skinBtn.gameObject.activeInHierarchy && !BearMainController.s_bearMainController.loadingUiController.isRun)
            {
                cg.m_skinBtn.onClick.Invoke();
            }
            return ProcessState == (byte)BearProcessController.BearProcessState.lobby
                && !BearMainController.s_bearMainController.loadingUiController.isRun;
        }, 5000);
        Assert.True(reached, "the lobby was not reached");
    }

    /// <summary>Stops the game as a restart would: every object is destroyed (OnDestroy runs, the game saves
    /// there), the save stays, and the game's statics go back to their initial values.</summary>
    protected static void StopGame()
    {
        EngineLoop.Reset();
        ResetGameStatics();
    }

    /// <summary>What a new process starts with: every static field of the game's own classes at its
    /// initial value (default, then the class's field initialisers run again: reflection will not
    /// rerun a static constructor, a direct call will).</summary>
    static void ResetGameStatics()
    {
        foreach (Type t in typeof(GameBean).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer == null) continue;
            DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }
}
