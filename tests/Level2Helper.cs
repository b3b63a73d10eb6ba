using UnityEngine;
using Xunit;

/// <summary>
/// Enters a level the way the lobby does (level button, start button: SelectLevelController),
/// then builds what the level's scene would hold: its root ItemSceneController with a birth point.
/// </summary>
public abstract class Level2Test : GameTest
{
    /// <summary>Lobby -> gameStart(4) -> gameing(5) for level (zhang, guan); returns the bear.</summary>
    protected static MyBear EnterLevel(int zhang, int guan)
    {
        StartGame();
        RunToLobby();
        SelectLevelController.instince.SelectLevelItem("Map_" + zhang + "_" + guan, guan);
        SelectLevelController.instince.StartLevel();
        return EnterScene();
    }

    /// <summary>Runs to the gameing state, then places the level's scene root (the scene is not written).</summary>
    protected static MyBear EnterScene()
    {
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && GameingController.Instance != null, 2000), "the level was not reached");
        GameObject scene = EngineLoop.CreateSceneObject("Level_" + GameBean.zhangIndex + "_" + GameBean.guanIndex, typeof(ItemSceneController));
        ItemSceneController.Instance.birthOfPlace.transform.position = new Vector3(0, 0, 0);
        EngineLoop.Run(5);
        return GameingController.Instance.PlayerControllerMemory;
    }

    protected static GameingCacheController.GameDataCacheStruct Data
    {
        get { return GameingCacheController.Instance.gameDataMemory; }
    }
}
