using UnityEngine;
using Xunit;

/// <summary>J39 the boss fight, J42 the boss's dialogue: a level's boss room (its intro, one door, the boss).</summary>
public class BossTests : GameTest
{
    /// <summary>
    /// The boss room of a level's scene: the intro trigger (BossView; its first child is the spot
    /// the camera looks at for the fight), one door, a Boss1 on its own holder, the intro's health
    /// bar object, and (when talk) the boss's dialogue zone on talkscript row 1. There is no physics
    /// world here to hold the boss on the room's floor: its gravity is 0 instead.
    /// </summary>
    static string BossRoom(bool talk)
    {
        return @"{ ""name"": ""BossRoom"",
      ""components"": [ ""BoxCollider"", { ""type"": ""BossView"", ""fields"": {
          ""door"": [ ""Door"" ], ""boss"": ""Holder/Boss"", ""talkPoint"": ""TalkPoint"", ""talkZone"": " + (talk ? @"""Talk""" : "null") + @" } } ],
      ""children"": [
        { ""name"": ""FightSpot"" },
        { ""name"": ""Door"", ""components"": [ ""OrganBase"" ] },
        { ""name"": ""TalkPoint"" },
        { ""name"": ""Holder"", ""children"": [ { ""name"": ""Boss"",
            ""components"": [ ""CharacterController"", ""Animation"", ""BossDeadControl"", { ""type"": ""Boss1"", ""fields"": {
                ""CurEnemyType"": ""Boss"", ""gravity"": 0, ""playerAnimation"": ""Holder/Boss"", ""m_mesh"": ""Holder/Boss/Mesh"", ""showSpine"": ""ShowSpine"", ""attOrder"": 1 } } ],
            ""children"": [ { ""name"": ""Mesh"", ""components"": [ ""SkinnedMeshRenderer"" ] } ] } ] },
        { ""name"": ""ShowSpine"", ""components"": [ ""RectTransform"", ""SkeletonAnimation"", { ""type"": ""BossShow"", ""fields"": {
            ""bossHp"": ""ShowSpine/Hp"", ""bossSlider"": ""ShowSpine/Hp/Slider"", ""t_hp"": ""ShowSpine/Hp/Text"", ""skeletonAnimation"": ""ShowSpine"",
            ""bossHeads"": ""ShowSpine/Heads"", ""bossNameList"": ""ShowSpine/Names"", ""bossLvList"": ""ShowSpine/Lvs"", ""actorAction"": ""ShowSpine/Action"" } } ],
          ""children"": [
            { ""name"": ""Spine"" },
            { ""name"": ""Hp"", ""components"": [ ""RectTransform"" ], ""children"": [
                { ""name"": ""Slider"", ""components"": [ ""Slider"" ] }, { ""name"": ""Text"", ""components"": [ ""Text"" ] } ] },
            { ""name"": ""Heads"", ""components"": [ ""RectTransform"" ], ""children"": [ { ""name"": ""Head0"" } ] },
            { ""name"": ""Names"", ""components"": [ ""RectTransform"" ], ""children"": [ { ""name"": ""Name0"" } ] },
            { ""name"": ""Lvs"", ""components"": [ ""RectTransform"" ], ""children"": [ { ""name"": ""Lv0"" } ] },
            { ""name"": ""Action"", ""components"": [ ""RectTransform"" ] } ] },
        { ""name"": ""Talk"", ""active"": false,
          ""components"": [ ""BoxCollider"", { ""type"": ""TalkControl"", ""fields"": {
              ""ID"": 1, ""talkCanvas"": ""Talk/Canvas"", ""talkmsgs"": ""Talk/Canvas/Bubble/Text"", ""skip"": ""Talk/Skip"", ""myBoss1"": ""Holder/Boss"",
              ""en_toushangcao"": null, ""en_baoshiyu"": null, ""myBoss2"": null, ""myBoss3"": null, ""myBoss4"": null } } ],
          ""children"": [
            { ""name"": ""Canvas"", ""children"": [ { ""name"": ""Bubble"", ""children"": [ { ""name"": ""Text"", ""components"": [ ""Text"" ] } ] } ] },
            { ""name"": ""Skip"", ""active"": false, ""components"": [ { ""type"": ""TalkSkipControl"", ""fields"": { ""c_talk"": ""Talk"" } } ] } ] } ] }";
    }

    /// <summary>Loads the boss room into the level's scene, the boss 3 to the bear's right.</summary>
    BossView PlaceBossRoom(MyBear bear, bool talk)
    {
        string file = System.IO.Path.Combine(DataPath, "BossRoom.json");
        System.IO.File.WriteAllText(file, BossRoom(talk));
        GameObject room = EngineLoop.LoadScene(file);
        room.transform.parent = ItemSceneController.Instance.transform;
        room.transform.Find("Holder").position = bear.transform.position + Vector3.right * 3;
        EngineLoop.Step(); // the boss's first Update finds the bear
        return room.GetComponent<BossView>();
    }

    [Fact]
    public void J39_TheBossTakesItsTableStatsAndItsDeathIsCountedAfterItsIntro()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        BossView view = PlaceBossRoom(bear, false);
        Boss1 boss = view.boss.GetComponent<Boss1>();
        DataEnemy row = GameData.getEnemyData("Boss1_0_0");
        Assert.Equal(row.hp, boss.hpMax);
        Assert.Equal((int)(row.att * GameData.DATA_Gamebase.hpBase), boss.att);

        // Mistake: a hit before the boss's intro (it waits) does nothing.
        bear.addAtcEvent(bear.getDamage(), 5f, Vector2.zero, false);
        Assert.Equal(row.hp, boss.hp);

        view.OnTriggerEnter(bear.GetComponent<Collider>()); // the bear walks into the boss room
        Assert.True(EngineLoop.RunUntil(() => boss.isFightBoss, 2000), "the intro did not end");
        Assert.False(bear.isScriptControl);
        OrganBase door = view.door[0].GetComponent<OrganBase>();
        Assert.False(door.isActivation); // shut for the fight
        view.OnTriggerExit(bear.GetComponent<Collider>()); // the bear jumps out of the room mid-fight

        int chengjiu = GameBean.beanChengjiu[4].progress; // achievement type 4 counts bosses
        bear.transform.position = boss.transform.position + Vector3.left * 2; // the bear walks up to the boss
        for (int i = 0; i < 100 && boss.hp > 0; i++)
        {
            bear.addAtcEvent(bear.getDamage(), 5f, Vector2.zero, false);
        }
        Assert.Equal(Boss1.StateName.Die, boss.state);
        Assert.Equal(1, Data.curKillBoss);
        Assert.Equal(chengjiu + 1, GameBean.beanChengjiu[4].progress);

        Assert.True(EngineLoop.RunUntil(() => view.boss == null, 3000)); // the dead boss is removed (in slow motion)
        EngineLoop.Step();
        Assert.True(door.isActivation); // the door opens again
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J42_TheBossIntroPlaysItsDialogueThenShowsTheBossAndGivesControlBack()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        BossView view = PlaceBossRoom(bear, true);
        TalkControl talk = view.talkZone;
        Boss1 boss = view.boss.GetComponent<Boss1>();

        view.OnTriggerEnter(bear.GetComponent<Collider>());
        Assert.True(EngineLoop.RunUntil(() => talk.gameObject.activeSelf, 2000), "the dialogue did not start");
        Assert.True(bear.isScriptControl);
        Assert.True(EngineLoop.RunUntil(() => talk.talkmsgs.text == GameData.Data_Talk[1], 300)); // the first line
        // Mistake: a tap in a boss's dialogue does not offer to skip it.
        talk.setTalkNext();
        Assert.False(talk.skip.gameObject.activeSelf);
        Assert.True(EngineLoop.RunUntil(() => talk != null && talk.talkmsgs.text == GameData.Data_Talk[2], 300)); // the second line
        Assert.True(EngineLoop.RunUntil(() => talk == null, 300)); // the dialogue ends and is removed

        Assert.True(EngineLoop.RunUntil(() => boss.isFightBoss, 2000), "the intro did not end");
        Assert.NotNull(GameingUIController.Instance.GetComponentInChildren<BossShow>()); // its health bar
        Assert.Equal(Boss1.StateName.Idle, boss.state);
        Assert.False(bear.isScriptControl);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
