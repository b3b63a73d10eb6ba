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

    /// <summary>The save as the game last wrote it.</summary>
    protected static string Save { get { return PlayerPrefs.GetString("localbean"); } }

    /// <summary>True when a prompt with this text is on screen.</summary>
    protected static bool Prompted(string text)
    {
        foreach (PromptItem item in BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.GetComponentsInChildren<PromptItem>())
        {
            if (item.m_description.text == text) return true;
        }
        return false;
    }

    /// <summary>The roots that a player's taps are found under: the first scene's object, the lobby's UI, the level's UI.</summary>
    protected static Transform MainRoot { get { return BearMainController.s_bearMainController.transform; } }
    protected static Transform LobbyRoot { get { return LobbyUIController.s_lobbyUIController.transform; } }
    protected static Transform LevelRoot { get { return GameingUIController.Instance.transform; } }

    /// <summary>The object at a path of child names under root, as in its prefab.</summary>
    protected static GameObject At(Transform root, string path)
    {
        Transform t = root.Find(path);
        Assert.True(t != null, "nothing at " + root.name + "/" + path);
        return t.gameObject;
    }

    /// <summary>A player taps the button at path: it must be on screen and usable, and what its prefab binds runs.</summary>
    protected static void Press(Transform root, string path)
    {
        GameObject go = At(root, path);
        UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
        Assert.True(button != null, path + " is no button");
        Assert.True(go.activeInHierarchy, path + " is not on screen");
        Assert.True(button.interactable, path + " can't be pressed");
        button.onClick.Invoke();
    }

    /// <summary>A player turns on the toggle (tab) at path: what its prefab binds to the change runs.</summary>
    protected static void Switch(Transform root, string path)
    {
        GameObject go = At(root, path);
        UnityEngine.UI.Toggle toggle = go.GetComponent<UnityEngine.UI.Toggle>();
        Assert.True(toggle != null, path + " is no toggle");
        Assert.True(go.activeInHierarchy, path + " is not on screen");
        toggle.isOn = true;
    }

    /// <summary>A player puts a finger on the hold button at path (pointer down), or lifts it (pointer up).</summary>
    protected static void Hold(Transform root, string path)
    {
        GameObject go = At(root, path);
        UnityEngine.EventSystems.EventTrigger trigger = go.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        Assert.True(trigger != null, path + " is no hold button");
        Assert.True(go.activeInHierarchy, path + " is not on screen");
        trigger.pointerDown.Invoke();
    }

    protected static void Release(Transform root, string path)
    {
        At(root, path).GetComponent<UnityEngine.EventSystems.EventTrigger>().pointerUp.Invoke();
    }

    /// <summary>A player touches a 3D object (OnMouseDown), lifts the finger off it (OnMouseUp, OnMouseUpAsButton),
    /// or both (a tap); the object must be shown and carry a collider, as Unity's mouse events need.</summary>
    protected static void TouchDown(GameObject go)
    {
        AssertTappable(go);
        go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
    }

    protected static void TouchUp(GameObject go)
    {
        AssertTappable(go);
        go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
    }

    protected static void Tap(GameObject go)
    {
        TouchDown(go);
        TouchUp(go);
    }

    static void AssertTappable(GameObject go)
    {
        Assert.True(go.activeInHierarchy, go.name + " is not shown");
        Assert.True(go.GetComponent<Collider>() != null, go.name + " has no collider to tap");
    }

    /// <summary>From the lobby's cover or menu to the level map: the cover's start, then the menu's adventure button.</summary>
    protected static void OpenLevelMap()
    {
        LobbyUIController ui = LobbyUIController.s_lobbyUIController;
        if (ui.selectLevelUI.activeSelf) return;
        if (ui.coverUI.activeSelf)
        {
            Press(LobbyRoot, "Cover/Start");
            Assert.True(EngineLoop.RunUntil(() => ui.menuUI.activeSelf, 500), "the menu did not show");
        }
        Press(LobbyRoot, "Menu/Adventure");
        EngineLoop.Run(60); // the camera's move to the map
    }

    /// <summary>Starts the game and enters level (zhang, guan) from the lobby with an owned bear; returns the bear.</summary>
    protected static MyBear EnterLevel(int zhang, int guan, int bear = 0)
    {
        StartGame();
        RunToLobby();
        return EnterLevelFromLobby(zhang, guan, bear);
    }

    /// <summary>Lobby -> gameStart(4) -> gameing(5) as a player goes: the level map, the chapter, the level's button,
    /// then its info panel's start button. The player owns bear and plays it, and has the power for a level.</summary>
    protected static MyBear EnterLevelFromLobby(int zhang, int guan, int bear = 0)
    {
        if (GameBean.player_Lv[bear] < 0) GameBean.player_Lv[bear] = 0;
        GameBean.player_selectPlayerID = bear;
        GameBean.player_power = GameBean.player_powerMax;
        OpenLevelMap();
        while (SelectLevelController.instince.tempZhangIndex < zhang) Press(LobbyRoot, "SelectLevelUI/Next");
        while (SelectLevelController.instince.tempZhangIndex > zhang) Press(LobbyRoot, "SelectLevelUI/Prev");
        Tap(DataBeanSelectUI.s_dataBeanSelectUI.map[zhang].Find("Map_" + zhang + "_" + guan).gameObject);
        Press(LobbyRoot, "SelectLevel/levelInfo/Start");
        return EnterScene();
    }

    /// <summary>Runs to the gameing state, then places the level's scene root (the scene is not written) with any
    /// other components it holds, its birth point at the origin.</summary>
    protected static MyBear EnterScene(params Type[] sceneComponents)
    {
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && GameingController.Instance != null, 2000), "the level was not reached");
        Type[] components = new Type[sceneComponents.Length + 1];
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
        GameObject root = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Pool/" + prefab));
        root.transform.parent = ItemSceneController.Instance.transform;
        T enemy = root.GetComponentInChildren<T>();
        enemy.transform.position = pos;
        EngineLoop.Step(); // its first Update finds the bear
        return enemy;
    }

    /// <summary>A trigger object of the level's scene (tag, name) with a collider, at pos.</summary>
    protected static Collider PlaceTrigger(string name, string tag, Vector3 pos, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(BoxCollider);
        components.CopyTo(all, 1);
        GameObject go = EngineLoop.CreateSceneObject(name, all);
        go.tag = tag;
        go.transform.parent = ItemSceneController.Instance.transform;
        go.transform.position = pos;
        return go.GetComponent<Collider>();
    }

    /// <summary>A barrel of the level's scene: two box colliders (BarrelItem toggles both), a rigidbody, and LTS_Tong
    /// as the arena's barrels carry it.</summary>
    protected BarrelItem PlaceBarrel()
    {
        string file = Path.Combine(DataPath, "Tong.json");
        File.WriteAllText(file, @"{ ""name"": ""Tong"",
          ""components"": [ ""BoxCollider"", ""BoxCollider"", ""Rigidbody"",
            { ""type"": ""BarrelItem"", ""fields"": { ""attackDamage"": 20, ""m_rigidbody"": """", ""m_barrel"": ""Barrel"", ""m_barrelBrokenEffectObj"": ""Broken"" } },
            ""LTS_Tong"" ],
          ""children"": [ { ""name"": ""Barrel"" }, { ""name"": ""Broken"", ""active"": false } ] }");
        BarrelItem barrel = EngineLoop.LoadScene(file).GetComponent<BarrelItem>();
        EngineLoop.Step(); // its Start
        return barrel;
    }

    /// <summary>bear lifts barrel, which stands just ahead of it (physics hits nothing here, so the test starts the
    /// lift that the attack button starts at a barrel ahead), then frames until the bear holds it.</summary>
    protected static void Lift(MyBear bear, BarrelItem barrel)
    {
        barrel.transform.position = bear.transform.position + new Vector3(bear.dir * 1.5f, 0, 0);
        bear.m_boxAI = barrel;
        bear.setPlayerState(MyBear.ActionState.Raise);
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.RaiseIdle, 100), "the lift did not end: " + bear.state);
    }

    /// <summary>The engine reports that a and b touch: OnTriggerEnter on both.</summary>
    protected static void Touch(Component a, Collider b)
    {
        a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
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

    /// <summary>From the lobby's cover to its menu (the shops' and activities' entry buttons): the cover's start,
    /// then frames until the menu shows.</summary>
    protected static void OpenMenu()
    {
        LobbyUIController ui = LobbyUIController.s_lobbyUIController;
        if (ui.menuUI.activeSelf) return;
        Press(LobbyRoot, "Cover/Start");
        Assert.True(EngineLoop.RunUntil(() => ui.menuUI.activeSelf, 500), "the menu did not show");
    }

    /// <summary>An active object of the scene by name: what the game instantiates at the scene's root (a bear's shot...),
    /// where no reference of the game leads.</summary>
    protected static GameObject SceneObject(string name)
    {
        FieldInfo all = typeof(EngineLoop).GetField("s_gameObjects", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (GameObject go in (System.Collections.Generic.List<GameObject>)all.GetValue(null))
            if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }
}

/// <summary>A game test with the game's server stand-in running on a free port of this machine, the game's
/// server setting (BEAR_SERVER_URL) pointing at it before the game starts.</summary>
public abstract class ServerTest : GameTest, IDisposable
{
    protected ServerTest()
    {
        GameServer.Start(0);
        Environment.SetEnvironmentVariable("BEAR_SERVER_URL", GameServer.Url);
    }

    public new void Dispose()
    {
        GameServer.Stop();
        Environment.SetEnvironmentVariable("BEAR_SERVER_URL", null);
        base.Dispose();
    }
}
