using UnityEngine;
using Xunit;

/// <summary>J38 pet skill, J39 enemies, J40 traps, J41 losing, J42 story, J31 arena, J49 developer keys.</summary>
public partial class LevelTests : GameTest
{
    [Fact]
    public void J38_PetSkillThrowsALootBoxThatDropsTheTableAmountAndThenCoolsDown()
    {
        MyBear bear = EnterLevel(0, 0); // pet 0 (the penguin) at level 0
        PetButton button = PetButton.Instance;

        Press(LevelRoot, "PetButton");
        Assert.Equal(GameData.DATA_PetBase[0].dataPetLv[0].cdTime, button.timer);
        Assert.True(GameingUIController.Instance.m_screenMasks[1].gameObject.activeSelf);

        Pet1Controller pet = (Pet1Controller)GameingController.Instance.PenguinControllerMemory;
        pet.Pet1ThrowBox(); // the skill animation's event
        Pet1BoxControl box = ItemSceneController.Instance.GetComponentInChildren<Pet1BoxControl>();
        bear.dir = 1; // facing the box
        box.transform.position = bear.transform.position + Vector3.right;
        Transform parent = BearMainController.s_bearMainController.InitObjParent.transform;
        int before = parent.childCount;
        bear.addAtcEvent(bear.getDamage(), 999, Vector2.zero, false); // the bear hits the box
        Assert.Equal(before + GameData.Data_Pet1Drop[0].dropNum, parent.childCount);
        Touch(bear, parent.GetChild(parent.childCount - 1).GetComponentInChildren<Collider>()); // a dropped coin is picked up
        Assert.Equal(1, Data.GoldNum);

        // Mistake: tapping again while the skill cools down does nothing.
        pet.Pet1SkillReleseEnd();
        EngineLoop.Run(10);
        float left = button.timer;
        Press(LevelRoot, "PetButton");
        Assert.Equal(left, button.timer);
        Assert.NotEqual(MyPet.StateName.SkillAnim, pet.state);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J39_AnEnemyTakesItsTableStatsAndItsDeathIsCountedAndDropsGold()
    {
        MyBear bear = EnterLevel(0, 0);
        Enemy1 enemy = PlaceEnemy<Enemy1>("Enemy1", bear.transform.position + Vector3.right * 2);
        DataEnemy row = GameData.getEnemyData("En1_0_0");
        Assert.Equal(row.hp, enemy.hpMax);
        Assert.Equal((int)(row.att * GameData.DATA_Gamebase.hpBase), enemy.att);

        int chengjiu = GameBean.beanChengjiu[0].progress; // table row 0 counts kills
        while (enemy.hp > 0)
        {
            bear.addAtcEvent(bear.getDamage(), 5f, Vector2.zero, false);
        }
        Assert.Equal(1, Data.CurKillEnemyNum);
        Assert.Equal(chengjiu + 1, GameBean.beanChengjiu[0].progress);
        int gold = GameingController.Instance.GoldPooList.Count; // DropItem1: ordinary enemies drop 2-4 gold
        Assert.InRange(gold, 2, 4);

        // A bear rolling (Hua, on a slope of the scene) into an enemy waiting on the ground kills it.
        Enemy10 waiting = PlaceEnemy<Enemy10>("Enemy10", bear.transform.position);
        bear.setPlayerState(MyBear.ActionState.Hua);
        EngineLoop.Step();
        Assert.True(waiting.hp <= 0);
        Assert.Equal(2, Data.CurKillEnemyNum);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J39_AnEnemyThatADropSpawnsComesBackAliveWhenThePoolHandsItOutAgain()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        // DropItem1's boss row, set to drop one Enemy4 (EnmeyTypeID 3) instead of gold.
        DataDropItem row = GameData.Data_DropItemZhang[0].FindLast(r => r.Type == 3);
        row.GoldProbability = 0;
        row.EnmeyTypeID = 3;
        row.EnemyNum = 1;
        row.EnemyProbability = 101;
        Vector3 at = bear.transform.position + Vector3.right * 2;
        GameingController.Instance.dropItem("Enemy", at, MyActor.enemyType.Boss);
        GameObject clone = GameingController.Instance.EnemyCloneList[0];
        Enemy4 enemy = clone.GetComponentInChildren<Enemy4>();
        EngineLoop.Step();
        for (int i = 0; i < 10 && enemy.hp > 0; i++)
        {
            bear.addAtcEvent(bear.getDamage(), 5f, Vector2.zero, false);
        }
        Assert.True(EngineLoop.RunUntil(() => !clone.activeSelf, 500), "the dead clone did not go back to the pool");

        GameingController.Instance.dropItem("Enemy", at, MyActor.enemyType.Boss);
        Assert.Same(clone, GameingController.Instance.EnemyCloneList[0]);
        Assert.Equal((int)enemy.hpMax, enemy.hp);
        EngineLoop.Run(100);
        Assert.True(clone.activeSelf, "the reused clone blinked out again");
        enemy.transform.position = at;
        for (int i = 0; i < 10 && enemy.hp > 0; i++)
        {
            bear.addAtcEvent(bear.getDamage(), 5f, Vector2.zero, false);
        }
        Assert.Equal(2, Data.CurKillEnemyNum);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J40_ATrapDealsItsTableDamageUnlessTheBearIsInvincibleAndACheckpointIsStored()
    {
        MyBear bear = EnterLevel(0, 0, 1); // bear 2: its controller runs the prop timers
        ThornControl thorn = EngineLoop.CreateSceneObject("Ci", typeof(BoxCollider), typeof(ThornControl)).GetComponent<ThornControl>();
        thorn.transform.parent = ItemSceneController.Instance.transform;
        Collider bearCollider = bear.GetComponent<CharacterController>();
        float hp = Data.bearCurHP;

        // Mistake: touching a trap while invincible (scene prop 34) does nothing.
        bear.SetSceneProp(34);
        thorn.OnTriggerEnter(bearCollider);
        Assert.Equal(hp, Data.bearCurHP);

        Assert.True(EngineLoop.RunUntil(() => !bear.isSupperProp2, 2000)); // the invincibility runs out
        thorn.OnTriggerEnter(bearCollider);
        Assert.Equal(hp - GameData.getOrganData("ci_0_0").att * GameData.DATA_Gamebase.hpBase, Data.bearCurHP);

        GameObject point = new GameObject("CheckPoint");
        GameObject spot = new GameObject("Spot");
        spot.transform.parent = point.transform;
        spot.transform.position = new Vector3(30, 2, 0);
        point.AddComponent<BoxCollider>();
        point.AddComponent<CheckPointControl>().OnTriggerEnter(bearCollider);
        Assert.Equal(new Vector3(30, 2, 0), GameingCacheController.checkpoint);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J41_RunningOutOfTimeOrDyingOpensTheGameOverPanel()
    {
        EnterLevel(0, 0, 1);
        GameingUIController ui = GameingUIController.Instance;
        ui.initCollectTips(); // the bear's opening animation has ended: the countdown starts
        Assert.True(GameingController.Instance.isShoutDown);
        EngineLoop.Step();
        Assert.Equal("01:59", ui.m_shoutDown.text); // zhang1 row 0: 120 s
        Assert.True(ui.m_shoutDownBack.gameObject.activeInHierarchy);
        Assert.True(EngineLoop.RunUntil(() => ui.p_gameOver.activeSelf, 7000));
        Assert.True(ui.gameOverReasons[1].activeSelf); // time is up
        Assert.False(At(LevelRoot, "GameOver/Revive").activeSelf); // a revive would have no time left
        Assert.False(GameingController.Instance.isShoutDown);

        Press(LevelRoot, "GameOver/Retry");
        MyBear bear = EnterScene();
        ui = GameingUIController.Instance;
        Assert.False(ui.p_gameOver.activeSelf);

        // Mistake: a hit that leaves HP is no death.
        bear.UnderAttack(10);
        EngineLoop.Run(150);
        Assert.False(ui.p_gameOver.activeSelf);

        Assert.True(EngineLoop.RunUntil(() => !bear.isSuper, 500)); // the grace after a hit ends
        bear.UnderAttack(9999);
        Assert.Equal(MyBear.ActionState.Die, bear.state);
        EngineLoop.Run(90);
        Assert.False(ui.p_gameOver.activeSelf); // the panel waits 2 s for the death animation
        Assert.True(EngineLoop.RunUntil(() => ui.p_gameOver.activeSelf, 30));
        Assert.True(ui.gameOverReasons[0].activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J31_TheArenaEndsWhenTheAIBearHasNoHPLeft()
    {
        StartGame();
        RunToLobby();
        OpenMenu();
        Press(LobbyRoot, "Menu/Arena");
        EnterScene(typeof(LTS_AllControl)); // the arena scene's control
        MyBear foe = GameingController.Instance.PlayerControllerMemory_lts;
        GameingUIController ui = GameingUIController.Instance;
        Assert.Equal(MyBear.PlayerType.TYPE_AI, foe.PLAYER_TYPE);
        Assert.True(ui.p_jinbileitai.activeSelf);
        Assert.False(GameingController.Instance.PenguinControllerMemory.gameObject.activeSelf);

        // Mistake: a hit the foe survives ends nothing; its bar shows what is left.
        float max = Data.bearMaxHP_LTS;
        foe.UnderAttack(10);
        Assert.Equal(max - 10, Data.bearCurHP_LTS);
        Assert.Equal((max - 10) / max, ui.m_jinbileitaiFoeHp.fillAmount, 3);
        Assert.False(ui.p_jinbileitaiEnd.activeSelf);

        Assert.True(EngineLoop.RunUntil(() => !foe.isSuper, 500)); // its grace after a hit ends
        foe.UnderAttack(1000);
        Assert.True(ui.p_jinbileitaiEnd.activeSelf);
        Assert.True(ui.jinbileitaiEndResults[0].activeSelf); // the opponent lost
        Press(LevelRoot, "JinbileitaiEnd/BackLobby");
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.lobby, 200));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J31_AThrownBarrelHurtsTheOtherBearOncePerThrowAndALethalHitEndsTheArena()
    {
        StartGame();
        RunToLobby();
        OpenMenu();
        Press(LobbyRoot, "Menu/Arena");
        MyBear bear = EnterScene(typeof(LTS_AllControl));
        MyBear foe = GameingController.Instance.PlayerControllerMemory_lts;
        GameingUIController ui = GameingUIController.Instance;
        BarrelItem barrel = PlaceBarrel();
        BarrelItem foeBarrel = PlaceBarrel();
        foeBarrel.attackDamage = 9999;
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200)); // the opening clip ends
        float max = Data.bearMaxHP_LTS;

        // Mistake: a barrel that is not thrown hurts nobody.
        Touch(barrel, foe.GetComponent<Collider>());
        Assert.Equal(max, Data.bearCurHP_LTS);

        Lift(bear, barrel);
        Assert.Same(bear, barrel.GetComponent<LTS_Tong>().getBear());
        Hold(LevelRoot, "TouchController/Attack");
        EngineLoop.Step();
        Release(LevelRoot, "TouchController/Attack");
        Assert.Equal(MyThron.BoxState.IdleThrow, barrel.curState);
        float hp = Data.bearCurHP;
        Touch(barrel, bear.GetComponent<Collider>()); // Mistake: the bear that threw it is not hurt
        Assert.Equal(hp, Data.bearCurHP);
        Touch(barrel, foe.GetComponent<Collider>());
        Assert.Equal(max - 20, Data.bearCurHP_LTS);
        Assert.Equal((max - 20) / max, ui.m_jinbileitaiFoeHp.fillAmount, 3);
        Assert.True(EngineLoop.RunUntil(() => !foe.isSuper, 500)); // its grace after a hit ends
        Touch(barrel, foe.GetComponent<Collider>()); // Mistake: one throw hurts once
        Assert.Equal(max - 20, Data.bearCurHP_LTS);

        // The rival lifts and throws (its AI presses attack) a heavy barrel into the player's bear: the player lost.
        Lift(foe, foeBarrel);
        foe.Attack();
        EngineLoop.Step();
        foe.AttackEnd();
        Assert.True(foeBarrel.curState == MyThron.BoxState.IdleThrow || foeBarrel.curState == MyThron.BoxState.RunThrow);
        Touch(foeBarrel, bear.GetComponent<Collider>());
        Assert.True(Data.bearCurHP <= 0);
        Assert.True(ui.p_jinbileitaiEnd.activeSelf);
        Assert.True(ui.jinbileitaiEndResults[1].activeSelf); // the player lost
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>A story zone of a level's scene: script row 0 of talkscript, its bubble and skip button.</summary>
    const string TalkZone = @"{ ""name"": ""TalkZone"",
      ""components"": [ ""BoxCollider"", { ""type"": ""TalkControl"", ""fields"": {
          ""ID"": 0, ""talkCanvas"": ""Canvas"", ""talkmsgs"": ""Canvas/Bubble/Text"", ""skip"": ""Skip"",
          ""en_toushangcao"": null, ""en_baoshiyu"": null, ""myBoss1"": null, ""myBoss2"": null, ""myBoss3"": null, ""myBoss4"": null } } ],
      ""children"": [
        { ""name"": ""Canvas"", ""children"": [ { ""name"": ""Bubble"", ""children"": [ { ""name"": ""Text"", ""components"": [ ""Text"" ] } ] } ] },
        { ""name"": ""Skip"", ""active"": false, ""components"": [ { ""type"": ""TalkSkipControl"", ""fields"": { ""c_talk"": """" } } ] } ] }";

    [Fact]
    public void J42_AStoryZoneTakesTheBearTalksAndGivesItBack()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        string file = System.IO.Path.Combine(DataPath, "TalkZone.json");
        System.IO.File.WriteAllText(file, TalkZone);
        TalkControl talk = EngineLoop.LoadScene(file).GetComponent<TalkControl>();

        talk.OnTriggerEnter(bear.GetComponent<Collider>());
        Assert.True(bear.isScriptControl);
        Assert.True(EngineLoop.RunUntil(() => talk.talkmsgs.text == GameData.Data_Talk[0], 300)); // the line types out
        Assert.True(EngineLoop.RunUntil(() => talk == null, 300)); // the bubble closes, the zone is gone
        Assert.False(bear.isScriptControl);

        // Mistake: the zone of a level already cleared is removed at once and plays nothing.
        GameBean.beanZhang[0].guan[0].state = 1;
        talk = EngineLoop.LoadScene(file).GetComponent<TalkControl>();
        EngineLoop.Step();
        Assert.True(talk == null);
        Assert.False(bear.isScriptControl);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J49_KeysKAndLHideAndShowTheCombatPanelsThatTheOpeningBringsIn()
    {
        EnterLevel(0, 0, 1);
        RectTransform bar = At(LevelRoot, "CombatShop").GetComponent<RectTransform>();
        Vector2 hidden = At(LevelRoot, "CombatShopHide").GetComponent<RectTransform>().anchoredPosition;
        Vector2 shown = new Vector2(520, -250); // its place in the layout
        Assert.Equal(hidden, bar.anchoredPosition); // parked off the screen until the bear's opening ends
        Assert.True(EngineLoop.RunUntil(() => bar.anchoredPosition.Equals(shown), 300), "the prop bar did not come in");

        Input.SetKey(KeyCode.K, true);
        EngineLoop.Step();
        Input.SetKey(KeyCode.K, false);
        Assert.True(EngineLoop.RunUntil(() => bar.anchoredPosition.Equals(hidden), 100), "K did not hide the prop bar");
        Input.SetKey(KeyCode.L, true);
        EngineLoop.Step();
        Input.SetKey(KeyCode.L, false);
        Assert.True(EngineLoop.RunUntil(() => bar.anchoredPosition.Equals(shown), 100), "L did not show the prop bar");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J49_DeveloperKeysToggleTheCountdownAndReleaseTheGrowProp()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        GameingController level = GameingController.Instance;
        Assert.True(EngineLoop.RunUntil(() => level.isShoutDown, 200), "the countdown did not start"); // after the bear's opening

        Input.SetKey(KeyCode.T, true);
        EngineLoop.Step();
        Assert.False(level.isShoutDown);
        float left = level.passlevelTime;
        // Mistake: holding the key is no new press; the countdown stays stopped.
        EngineLoop.Run(20);
        Assert.False(level.isShoutDown);
        Assert.Equal(left, level.passlevelTime);
        Input.SetKey(KeyCode.T, false);
        EngineLoop.Step();
        Input.SetKey(KeyCode.T, true);
        EngineLoop.Step();
        Assert.True(level.isShoutDown);
        Input.SetKey(KeyCode.T, false);

        Input.SetKey(KeyCode.G, true); // the grow prop
        EngineLoop.Step();
        Input.SetKey(KeyCode.G, false);
        Assert.True(bear.isSupperProp);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
