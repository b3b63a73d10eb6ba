// The start: plays Unity's part and nothing else. It creates what the game's first scene holds (the
// main object), then runs frames as the Unity player would. The game does the rest: the opening story
// on a first run, loading, boot -> login -> lobby. The one input given is the story's skip button, as a
// player would tap it.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>The first scene's object, as the editor made it (FirstScene.prefab beside the program).</summary>
    public static GameObject CreateFirstScene()
    {
        return EngineLoop.LoadScene(System.IO.Path.Combine(AppContext.BaseDirectory, "FirstScene.prefab"));
    }

    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 20000;
        GameServer.Start(new Uri(Contant.serverUrl).Port); // the game's server stand-in, where the game's setting points
        CreateFirstScene();
        byte state = 0;
        bool skipped = false;
        for (int frame = 0; frame < maxFrames; frame++)
        {
            EngineLoop.Step();
            CGController cg = CGController.Instance;
            if (!skipped && cg != null && cg.m_skinBtn.gameObject.activeInHierarchy)
            {
                skipped = true;
                Console.WriteLine("[player] taps the story's skip button");
                cg.m_skinBtn.onClick.Invoke();
            }
            BearMainController main = BearMainController.s_bearMainController;
            ProcessController processes = main != null ? main.ProcessControllerMemory : null;
            if (processes != null && processes.ProcessStateMemory != state)
            {
                state = processes.ProcessStateMemory;
                Console.WriteLine("[engine] frame " + frame + ": process state " + state + " (" + (BearProcessController.BearProcessState)state + ")");
            }
            if (state == (byte)BearProcessController.BearProcessState.lobby && !main.loadingUiController.isRun)
            {
                EngineLoop.Run(50);
                Console.WriteLine("[engine] lobby reached after " + frame + " frames (" + Time.time + " s of game time)");
                // The player closes the game: Unity destroys every object (OnDestroy runs; the game saves there).
                Console.WriteLine("[player] closes the game");
                EngineLoop.Reset();
                return 0;
            }
        }
        Console.WriteLine("[engine] the lobby was not reached in " + maxFrames + " frames");
        return 1;
    }
}
