using UnityEngine;
using Xunit;

/// <summary>
/// Enters a level the way the lobby does (level button, start button: SelectLevelController),
/// then builds what the level's scene would hold: its root ItemSceneController with a birth point.
/// </summary>
public abstract class Level2Test : GameTest
{
    /// <summary>
    /// A restart is a new process: the static that the loading screen sets once the game has
    /// loaded (and that decides the first lobby entry), and the arena's switch and rival, start at
    /// their defaults again.
    /// </summary>
    protected Level2Test()
    {
        BearMainController.isFirstInGame = 0;
        UIActivity.isPlayLeiTaiSai = false;
        GameData.LTS_AI_ID = 0;
    }

    /// <summary>Starts the game and enters level (zhang, guan) from the lobby with an owned bear; returns the bear.</summary>
    protected static MyBear EnterLevel(int zhang, int guan, int bear = 0)
    {
        StartGame();
        RunToLobby();
        return EnterLevelFromLobby(zhang, guan, bear);
    }

    /// <summary>Lobby -> gameStart(4) -> gameing(5): the level's button, then its start button.</summary>
    protected static MyBear EnterLevelFromLobby(int zhang, int guan, int bear = 0)
    {
        if (bear != 0)
        {
            GameBean.player_Lv[bear] = 0; // owned
            GameBean.player_selectPlayerID = bear;
        }
        SelectLevelController.instince.SelectLevelItem("Map_" + zhang + "_" + guan, guan);
        SelectLevelController.instince.StartLevel();
        return EnterScene();
    }

    /// <summary>Runs to the gameing state, then places the level's scene root (the scene is not written) with any other components it holds.</summary>
    protected static MyBear EnterScene(params System.Type[] sceneComponents)
    {
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && GameingController.Instance != null, 2000), "the level was not reached");
        System.Type[] components = new System.Type[sceneComponents.Length + 1];
        components[0] = typeof(ItemSceneController);
        sceneComponents.CopyTo(components, 1);
        EngineLoop.CreateSceneObject("Level_" + GameBean.zhangIndex + "_" + GameBean.guanIndex, components);
        ItemSceneController.Instance.birthOfPlace.transform.position = new Vector3(0, 0, 0);
        EngineLoop.Run(5);
        return GameingController.Instance.PlayerControllerMemory;
    }

    protected static GameingCacheController.GameDataCacheStruct Data
    {
        get { return GameingCacheController.Instance.gameDataMemory; }
    }

    /// <summary>An enemy of the level's scene (its pool prefab, which holds the enemy on the child "Enemy"), at pos.</summary>
    protected static T PlaceEnemy<T>(string prefab, Vector3 pos) where T : MyActor
    {
        GameObject root = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pool/" + prefab));
        root.transform.parent = ItemSceneController.Instance.transform;
        T enemy = root.GetComponentInChildren<T>();
        enemy.transform.position = pos;
        EngineLoop.Step(); // its first Update finds the bear
        return enemy;
    }

    /// <summary>A trigger object of the level's scene (tag, name) with a collider, at pos.</summary>
    protected static Collider PlaceTrigger(string name, string tag, Vector3 pos, params System.Type[] components)
    {
        System.Type[] all = new System.Type[components.Length + 1];
        all[0] = typeof(BoxCollider);
        components.CopyTo(all, 1);
        GameObject go = EngineLoop.CreateSceneObject(name, all);
        go.tag = tag;
        go.transform.parent = ItemSceneController.Instance.transform;
        go.transform.position = pos;
        return go.GetComponent<Collider>();
    }

    /// <summary>The engine reports that a and b touch: OnTriggerEnter on both.</summary>
    protected static void Touch(Component a, Collider b)
    {
        a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
    }
}
