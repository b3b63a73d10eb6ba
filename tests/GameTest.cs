using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and a fresh, empty save folder, and starts the game the way the
/// program does: the first scene's object (example/FirstScene.prefab), then frames.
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

    /// <summary>Stops the game as a restart would: every object is destroyed, the save stays.</summary>
    protected static void StopGame()
    {
        EngineLoop.Reset();
    }
}
