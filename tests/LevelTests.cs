using UnityEngine;
using Xunit;

/// <summary>J32-J37: starting a level and playing in it, through the level UI's buttons.</summary>
public partial class LevelTests : GameTest
{
    [Fact]
    public void J32_StartingALevelLoadsItsSceneSpawnsTheBearPetAndCameraAndPlacesTheBearAtTheBirthPoint()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Tap(DataBeanSelectUI.s_dataBeanSelectUI.map[0].Find("Map_0_0").gameObject);
        Press(LobbyRoot, "SelectLevel/levelInfo/Start");
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && Application.loadedLevelName != "", 500));

        Assert.Equal("Level_0_0", Application.loadedLevelName);
        // zhang1 row 0: targets 0,1,3 with 0,20,5; bear 1 at level 0: hp 100, att 10.
        Assert.Equal(1, Data.NeedPassLevel);
        Assert.Equal(20, Data.NeedScore);
        Assert.Equal(5, Data.NeedKillEnemyNum);
        Assert.Equal(100f, Data.bearMaxHP);
        MyBear bear = GameingController.Instance.PlayerControllerMemory;
        Assert.Equal("Bear1(Clone)", bear.gameObject.name);
        Assert.Equal(10, bear.getDamage());
        Assert.IsType<Pet1Controller>(GameingController.Instance.PenguinControllerMemory);
        Assert.Equal("Bear3dcamera", GameingController.Instance.camera3dObjectMemory.name);

        // Mistake: a scene without a birth point leaves the bear where it was spawned until it has one.
        ItemSceneController scene = EngineLoop.CreateSceneObject("Level_0_0", typeof(ItemSceneController)).GetComponent<ItemSceneController>();
        scene.birthOfPlace = null;
        scene.birthOfPlace_lts = null; // only the arena's scene has the rival's birth point
        Vector3 spawned = bear.transform.position;
        EngineLoop.Run(5);
        Assert.Equal(spawned, bear.transform.position);
        scene.birthOfPlace = new GameObject("Birth");
        scene.birthOfPlace.transform.position = new Vector3(5, 0, 0); // on the ground: in the air the bear falls
        EngineLoop.Step();
        Assert.Equal(new Vector3(5, 0, 0), bear.transform.position);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J33_TheBearRunsBothWaysJumpsAndItsBlowHitsAnEnemyInReach()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        // The opening animation (CG) ends, then the bear stands ready.
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));

        Hold(LevelRoot, "TouchController/Right");
        EngineLoop.Run(10);
        Release(LevelRoot, "TouchController/Right");
        EngineLoop.Step();
        float x = bear.transform.position.x;
        Assert.True(x > 0.5f, "the bear did not run right: x = " + x);
        Hold(LevelRoot, "TouchController/Left");
        EngineLoop.Run(5);
        Release(LevelRoot, "TouchController/Left");
        Assert.True(bear.transform.position.x < x, "the bear did not run left");

        float y = bear.transform.position.y;
        Hold(LevelRoot, "TouchController/Jump");
        EngineLoop.Run(5);
        Release(LevelRoot, "TouchController/Jump");
        Assert.True(bear.transform.position.y > y + 0.5f);

        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));
        Enemy1 enemy = PlaceEnemy<Enemy1>("Enemy1", bear.transform.position + new Vector3(2 * bear.dir, 0, 0)); // in front
        Hold(LevelRoot, "TouchController/Attack");
        EngineLoop.Step();
        Release(LevelRoot, "TouchController/Attack");
        ((Player2Controller)bear).attack1(); // the attack clip's event at the blow
        Assert.Equal(30 - 10, enemy.hp);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J33_ABlowDoesNotHitAnEnemyBehindTheBearOrOutOfReach()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));
        Enemy1 behind = PlaceEnemy<Enemy1>("Enemy1", bear.transform.position + new Vector3(-2, 0, 0));
        Enemy1 far = PlaceEnemy<Enemy1>("Enemy1", bear.transform.position + new Vector3(8, 0, 0));
        Enemy2 shooter = PlaceEnemy<Enemy2>("Enemy2", bear.transform.position + new Vector3(10, 0, 0));
        Assert.True(EngineLoop.RunUntil(() => shooter.state == Enemy2.StateName.Attack, 200));

        Hold(LevelRoot, "TouchController/Attack");
        EngineLoop.Step();
        Release(LevelRoot, "TouchController/Attack");
        ((Player2Controller)bear).attack1();

        Assert.Equal(1, bear.dir);
        Assert.Equal(30, behind.hp);
        Assert.Equal(30, far.hp);
        Assert.Equal(Enemy2.StateName.Attack, shooter.state); // a blow out of reach does not stop its shot
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J34_GoldAndAGemPickedUpAfterTheOpeningAreCountedAndTheGoldFliesIntoTheScore()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        // After the opening the hint panel shows the level's collectibles; once closed, the flying gold is not under it.
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));
        Assert.True(GameingUIController.Instance.m_tiaozhanTipPanel.gameObject.activeSelf);
        Press(LevelRoot, "TiaozhanTipPanel/Close");
        Assert.False(GameingUIController.Instance.m_tiaozhanTipPanel.gameObject.activeSelf);
        Collider gold = PlaceTrigger("gold_20", "Scene_AddScore", bear.transform.position);
        Collider gem = PlaceTrigger("gem_500", "Scene_AddScore", bear.transform.position);

        Touch(bear, gold);
        Touch(bear, gem);
        EngineLoop.Step();

        Assert.Equal(1, Data.GoldNum);
        Assert.Equal(1, Data.CurGem);
        Assert.True(gold == null && gem == null, "the pickups stay in the scene");
        Assert.True(EngineLoop.RunUntil(() => Data.CurScore == 1, 300), "the gold did not reach the score");
        Assert.Equal("1", GameingUIController.Instance.m_gold.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J35_ABossDropsGoldAndTheBearPicksItUpBackIntoThePool()
    {
        MyBear bear = EnterLevel(0, 0, 1);

        // DropItem1, type 3 (boss): 5 to 10 gold, always.
        GameingController.Instance.dropItem("Enemy", new Vector3(4, 0, 0), MyActor.enemyType.Boss);
        System.Collections.Generic.List<GameObject> drops = GameingController.Instance.GoldPooList;
        Assert.InRange(drops.Count, 5, 10);
        Assert.All(drops, d => Assert.Equal("zuanshi_20", d.name));

        GameObject gold = drops[0];
        Touch(bear, gold.GetComponent<Collider>());
        Assert.Equal(1, Data.GoldNum);
        Assert.DoesNotContain(gold, drops);
        Assert.False(gold.activeSelf); // back in the pool, not destroyed
        Assert.True(gold != null);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J35_ABearLowOnHealthGetsBloodVialsNotGoldAndAVialHealsItsHP()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        Data.bearCurHP = 10; // below BloodVial.DropValue 30 % of 100
        System.Collections.Generic.List<GameObject> drops = GameingController.Instance.GoldPooList;

        // At most a blood vial (30 %) per drop, never the boss's gold.
        for (int i = 0; i < 100 && drops.Count < 2; i++)
        {
            GameingController.Instance.dropItem("Enemy", new Vector3(4, 0, 0), MyActor.enemyType.Boss);
            Assert.All(drops, d => Assert.Equal("Scene_AddHP", d.tag));
        }
        GameObject vial = drops[0];
        GameObject vial2 = drops[1];

        Touch(bear, vial.GetComponent<Collider>()); // BloodVial AddHP 20
        Assert.Equal(30f, Data.bearCurHP);
        Assert.False(vial.activeSelf); // back in the pool
        Assert.DoesNotContain(vial, drops);

        // Mistake: a vial at full HP is used up and heals nothing past the maximum.
        Data.bearCurHP = Data.bearMaxHP;
        EngineLoop.Run(5);
        Touch(bear, vial2.GetComponent<Collider>());
        Assert.Equal(Data.bearMaxHP, Data.bearCurHP);
        Assert.Empty(drops);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J36_ScenePowerUpsDoubleTheAttackForTheirTimeAndAddLevelTime()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        float time = GameingController.Instance.passlevelTime;

        // The scene's power-up items hand their id to the bear (SceneProp: 35 attack x2 for 10 s,
        // 36 +50 HP for 10 s, 37 +30 s of level time).
        bear.SetSceneProp(35);
        bear.SetSceneProp(36);
        bear.SetSceneProp(37);
        Assert.Equal(20, bear.getDamage());
        Assert.Equal(150f, Data.bearMaxHP);
        Assert.Equal(150f, Data.bearCurHP);
        Assert.Equal(time + 30, GameingController.Instance.passlevelTime);

        EngineLoop.Run(520); // 10.4 s
        Assert.Equal(10, bear.getDamage());
        Assert.Equal(100f, Data.bearMaxHP);
        Assert.Equal(100f, Data.bearCurHP);

        bear.SetSceneProp(34); // invincible for 10 s
        EngineLoop.Run(250);
        bear.SetSceneProp(35);
        EngineLoop.Run(270); // the invincibility ends, the double attack lasts
        Assert.Equal(20, bear.getDamage());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J36_ASecondDoubleAttackWhileOneLastsDoesNotDoubleAgain()
    {
        MyBear bear = EnterLevel(0, 0, 1);

        bear.SetSceneProp(35);
        EngineLoop.Run(250); // 5 s
        bear.SetSceneProp(35);
        Assert.Equal(20, bear.getDamage());
        EngineLoop.Run(400); // 8 s more: the second one started the 10 s again
        Assert.Equal(20, bear.getDamage());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J37_HealAndInvincibleFromThePropBar()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        GameBean.player_propNum[1] = 1;
        GameBean.player_propNum[2] = 1;
        bear.UnderAttack(90);
        Assert.Equal(10f, Data.bearCurHP);

        Press(LevelRoot, "CombatShop/i_prop2");
        // shopItem 2: addValue 5 x gameBase hpBase 10.
        Assert.Equal(60f, Data.bearCurHP);
        Assert.Equal(0, GameBean.player_propNum[2]);

        Press(LevelRoot, "CombatShop/i_prop1");
        Assert.Equal(0, GameBean.player_propNum[1]);
        Assert.True(bear.isSupperProp2);
        EngineLoop.Run(60); // the hit's own short invulnerability (1 s) is over
        bear.UnderAttack(30);
        Assert.Equal(60f, Data.bearCurHP);
        EngineLoop.Run(420); // shopItem 1: 8 s
        Assert.False(bear.isSupperProp2);

        Assert.Equal(2, Data.usePorpNum);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J37_NoHealAtFullHealthAndNoPropWithNoneLeft()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        GameBean.player_propNum[0] = 0;
        GameBean.player_propNum[2] = 1;

        Press(LevelRoot, "CombatShop/i_prop2");
        Press(LevelRoot, "CombatShop/i_prop0");

        Assert.Equal(1, GameBean.player_propNum[2]);
        Assert.Equal(0, GameBean.player_propNum[0]);
        Assert.False(bear.isSupperProp);
        Assert.Equal(0, Data.usePorpNum);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
