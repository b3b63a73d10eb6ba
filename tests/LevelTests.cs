using UnityEngine;
using Xunit;

/// <summary>J32-J37: starting a level and playing in it.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// From the lobby: the level's button on the chapter map, then the start button of its info panel;
    /// runs frames until the level's process (gameing) is up and its (empty) scene has loaded.
    /// </summary>
    private static void EnterLevel(int zhang, int guan, int bear = 0)
    {
        StartGame();
        RunToLobby();
        // The player owns that bear and has chosen it in the lobby, and has the power for a level.
        if (GameBean.player_Lv[bear] < 0)
        {
            GameBean.player_Lv[bear] = 0;
        }
        GameBean.player_selectPlayerID = bear;
        GameBean.player_power = GameBean.player_powerMax;
        SelectLevelController.instince.SelectLevelItem("Map_" + zhang + "_" + guan, guan);
        SelectLevelController.instince.StartLevel();
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && Application.loadedLevelName != "", 500), "the level did not start");
    }

    /// <summary>The level scene's root object with its birth point (the scene itself is not written).</summary>
    private static ItemSceneController CreateLevelScene(Vector3 birth)
    {
        GameObject scene = EngineLoop.CreateSceneObject("LevelScene", typeof(ItemSceneController));
        ItemSceneController item = scene.GetComponent<ItemSceneController>();
        item.birthOfPlace.transform.position = birth;
        item.birthOfPlace_lts = null; // only the arena level has the rival's birth point
        return item;
    }

    /// <summary>One enemy of the scene, from its pool prefab, under the scene's enemy parent.</summary>
    private static T CreateEnemy<T>(string poolName, Vector3 position) where T : MyActor
    {
        GameObject enemy = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName(poolName);
        enemy.transform.parent = ItemSceneController.Instance.enemyParent;
        enemy.transform.position = position;
        return enemy.GetComponentInChildren<T>();
    }

    /// <summary>A pickup of the scene: a trigger named "name_score" with the pickups' tag.</summary>
    private static Collider CreatePickup(string name, Vector3 position)
    {
        GameObject item = EngineLoop.CreateSceneObject(name, typeof(SphereCollider));
        item.tag = "Scene_AddScore";
        item.transform.parent = ItemSceneController.Instance.transform;
        item.transform.position = position;
        ItemSceneController.Instance.SceneNearitemList.Add(item);
        return item.GetComponent<Collider>();
    }

    /// <summary>The prop bar's button of a shop item: 0 grow, 1 invincible, 2 heal.</summary>
    private static PropButton PropButtonOf(int id)
    {
        return CombatShop.Instance.propBtn[id].GetComponent<PropButton>();
    }

    private static TouchController Touch
    {
        get { return GameingUIController.Instance.TouchControllerMemory; }
    }

    private static MyBear Bear
    {
        get { return GameingController.Instance.PlayerControllerMemory; }
    }

    private static GameingCacheController.GameDataCacheStruct LevelData
    {
        get { return GameingCacheController.Instance.gameDataMemory; }
    }

    [Fact]
    public void J32_StartingALevelLoadsItsSceneAndSpawnsTheBearPetAndCamera()
    {
        EnterLevel(0, 0);

        Assert.Equal("Level_0_0", Application.loadedLevelName);
        // zhang1 row 0: targets 0,1,3 with 0,20,5; bear 1 at level 0: hp 100, att 10.
        Assert.Equal(1, LevelData.NeedPassLevel);
        Assert.Equal(20, LevelData.NeedScore);
        Assert.Equal(5, LevelData.NeedKillEnemyNum);
        Assert.Equal(100f, LevelData.bearMaxHP);
        Assert.Equal(100f, LevelData.bearCurHP);
        Assert.Equal("Bear1(Clone)", Bear.gameObject.name);
        Assert.Equal(10, Bear.getDamage());
        Assert.IsType<Pet1Controller>(GameingController.Instance.PenguinControllerMemory);
        Assert.Equal("Bear3dcamera", GameingController.Instance.camera3dObjectMemory.name);

        // The scene's root object appears: the bear is put on its birth point (on the ground: in the air it falls).
        CreateLevelScene(new Vector3(5, 0, 0));
        EngineLoop.Step();
        Assert.Equal(new Vector3(5, 0, 0), Bear.transform.position);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J32_ASceneWithoutABirthPointLeavesTheBearWhereItWasSpawned()
    {
        EnterLevel(0, 0);
        Vector3 spawned = Bear.transform.position;

        ItemSceneController scene = CreateLevelScene(new Vector3(5, 2, 0));
        scene.birthOfPlace = null;
        EngineLoop.Run(5);

        Assert.Equal(spawned, Bear.transform.position);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J33_TheBearRunsJumpsAndItsBlowHitsAnEnemyInReach()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        // The opening animation (CG) ends, then the bear stands ready.
        Assert.True(EngineLoop.RunUntil(() => Bear.state == MyBear.ActionState.Idle, 200));

        Touch.RightButtonDown();
        EngineLoop.Run(10);
        Touch.MoveButtonUp();
        EngineLoop.Step();
        float x = Bear.transform.position.x;
        Assert.True(x > 0.5f, "the bear did not run right: x = " + x);

        float y = Bear.transform.position.y;
        Touch.JumpButtonDown();
        EngineLoop.Run(5);
        Touch.JumpButtonUp();
        Assert.True(Bear.transform.position.y > y + 0.5f);

        Assert.True(EngineLoop.RunUntil(() => Bear.state == MyBear.ActionState.Idle, 200));
        Enemy1 enemy = CreateEnemy<Enemy1>("Enemy1", Bear.transform.position + new Vector3(2, 0, 0));
        EngineLoop.Step();
        Touch.AttackButtonDown();
        EngineLoop.Step();
        Touch.AttackButtonUp();
        ((Player2Controller)Bear).attack1(); // the attack clip's event at the blow
        Assert.Equal(30 - 10, enemy.hp);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J33_ABlowDoesNotHitAnEnemyBehindTheBearOrOutOfReach()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        Assert.True(EngineLoop.RunUntil(() => Bear.state == MyBear.ActionState.Idle, 200));
        Enemy1 behind = CreateEnemy<Enemy1>("Enemy1", Bear.transform.position + new Vector3(-2, 0, 0));
        Enemy1 far = CreateEnemy<Enemy1>("Enemy1", Bear.transform.position + new Vector3(8, 0, 0));
        EngineLoop.Step();

        Touch.AttackButtonDown();
        EngineLoop.Step();
        Touch.AttackButtonUp();
        ((Player2Controller)Bear).attack1();

        Assert.Equal(1, Bear.dir);
        Assert.Equal(30, behind.hp);
        Assert.Equal(30, far.hp);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J34_TouchingGoldAndAGemCountsThemAndTheGoldFliesIntoTheScore()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();
        Player2Controller bear = (Player2Controller)Bear;
        Collider gold = CreatePickup("gold_20", new Vector3(1, 1, 0));
        Collider gem = CreatePickup("gem_500", new Vector3(2, 1, 0));

        // There is no physics world: the bear's trigger message comes as the engine would send it.
        bear.OnTriggerEnter(gold);
        bear.OnTriggerEnter(gem);
        EngineLoop.Step();

        Assert.Equal(1, LevelData.GoldNum);
        Assert.Equal(1, LevelData.CurGem);
        Assert.True(gold == null && gem == null, "the pickups stay in the scene");
        Assert.Empty(ItemSceneController.Instance.SceneNearitemList);
        Assert.True(EngineLoop.RunUntil(() => LevelData.CurScore == 1, 1000), "the gold did not reach the score");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J35_ABossDropsGoldAndTheBearPicksItUpBackIntoThePool()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();

        // DropItem1, type 3 (boss): 5 to 10 gold, always.
        GameingController.Instance.dropItem("Enemy", new Vector3(4, 0, 0), MyActor.enemyType.Boss);
        System.Collections.Generic.List<GameObject> drops = GameingController.Instance.GoldPooList;
        Assert.InRange(drops.Count, 5, 10);
        Assert.All(drops, d => Assert.Equal("zuanshi_20", d.name));

        GameObject gold = drops[0];
        ((Player2Controller)Bear).OnTriggerEnter(gold.GetComponent<Collider>());
        Assert.Equal(1, LevelData.GoldNum);
        Assert.DoesNotContain(gold, drops);
        Assert.False(gold.activeSelf); // back in the pool, not destroyed
        Assert.True(gold != null);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J35_ABearLowOnHealthGetsNoGoldFromADrop()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();
        LevelData.bearCurHP = 10; // below BloodVial.DropValue 30 % of 100

        GameingController.Instance.dropItem("Enemy", new Vector3(4, 0, 0), MyActor.enemyType.Boss);

        // At most the blood vial (30 %), never the boss's gold.
        Assert.InRange(GameingController.Instance.GoldPooList.Count, 0, 1);
        Assert.All(GameingController.Instance.GoldPooList, d => Assert.Equal("Scene_AddHP", d.tag));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J36_ScenePowerUpsDoubleTheAttackForTheirTimeAndAddLevelTime()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();
        float time = GameingController.Instance.passlevelTime;

        // The scene's power-up items hand their id to the bear (SceneProp: 35 attack x2 for 10 s,
        // 36 +50 HP for 10 s, 37 +30 s of level time).
        Bear.SetSceneProp(35);
        Bear.SetSceneProp(36);
        Bear.SetSceneProp(37);
        Assert.Equal(20, Bear.getDamage());
        Assert.Equal(150f, LevelData.bearMaxHP);
        Assert.Equal(150f, LevelData.bearCurHP);
        Assert.Equal(time + 30, GameingController.Instance.passlevelTime);

        EngineLoop.Run(520); // 10.4 s
        Assert.Equal(10, Bear.getDamage());
        Assert.Equal(100f, LevelData.bearMaxHP);
        Assert.Equal(100f, LevelData.bearCurHP);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J36_ASecondDoubleAttackWhileOneLastsDoesNotDoubleAgain()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();

        Bear.SetSceneProp(35);
        EngineLoop.Run(250); // 5 s
        Bear.SetSceneProp(35);
        Assert.Equal(20, Bear.getDamage());
        EngineLoop.Run(400); // 8 s more: the second one started the 10 s again
        Assert.Equal(20, Bear.getDamage());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J37_HealAndInvincibleFromThePropBar()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();
        GameBean.player_propNum[1] = 1;
        GameBean.player_propNum[2] = 1;
        Bear.UnderAttack(90);
        Assert.Equal(10f, LevelData.bearCurHP);

        PropButtonOf(2).StartShoutDown();
        // shopItem 2: addValue 5 x gameBase hpBase 10.
        Assert.Equal(60f, LevelData.bearCurHP);
        Assert.Equal(0, GameBean.player_propNum[2]);

        PropButtonOf(1).StartShoutDown();
        Assert.Equal(0, GameBean.player_propNum[1]);
        Assert.True(Bear.isSupperProp2);
        EngineLoop.Run(60); // the hit's own short invulnerability (1 s) is over
        Bear.UnderAttack(30);
        Assert.Equal(60f, LevelData.bearCurHP);
        EngineLoop.Run(420); // shopItem 1: 8 s
        Assert.False(Bear.isSupperProp2);

        Assert.Equal(2, LevelData.usePorpNum);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J37_NoHealAtFullHealthAndNoPropWithNoneLeft()
    {
        EnterLevel(0, 0, 1);
        CreateLevelScene(Vector3.zero);
        EngineLoop.Step();
        GameBean.player_propNum[0] = 0;
        GameBean.player_propNum[2] = 1;

        PropButtonOf(2).StartShoutDown();
        PropButtonOf(0).StartShoutDown();

        Assert.Equal(1, GameBean.player_propNum[2]);
        Assert.Equal(0, GameBean.player_propNum[0]);
        Assert.False(Bear.isSupperProp);
        Assert.Equal(0, LevelData.usePorpNum);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
