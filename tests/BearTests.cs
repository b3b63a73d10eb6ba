using UnityEngine;
using Xunit;

/// <summary>Issues 11 and 14: each bear and pet in a level, and the ground plane that the bears and enemies stand on.</summary>
public class BearTests : GameTest
{
    /// <summary>
    /// Bear 1 (Player2Controller, as bear 2), bear 3 (blows), bears 4 and 5 (shots): enters at its scale, runs from
    /// the touch controller, an enemy placed above the ground lands near it, and its attack (the clip's event)
    /// hits that enemy; then it jumps from the jump button, rises, falls and lands in Idle or Run.
    /// </summary>
    [Theory]
    [InlineData(0, "attack1")]
    [InlineData(1, "attack1")]
    [InlineData(2, "attack1")]
    [InlineData(3, "shoot1")]
    [InlineData(4, "shoot1")]
    public void ABearRunsHitsAnEnemyInReachAndJumps(int id, string blow)
    {
        MyBear bear = EnterLevel(0, 0, id);
        Assert.Equal(Vector3.one, bear.transform.localScale);
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200)); // the opening clip ends

        Hold(LevelRoot, "TouchController/Right");
        EngineLoop.Run(10);
        Assert.Equal(MyBear.ActionState.Run, bear.state);
        Release(LevelRoot, "TouchController/Right");
        EngineLoop.Step();
        Assert.True(bear.transform.position.x > 1.5f, "the bear did not run: x = " + bear.transform.position.x);

        Enemy1 enemy = PlaceEnemy<Enemy1>("Enemy1", bear.transform.position + new Vector3(2, 3, 0));
        EngineLoop.Run(30);
        Assert.Equal(0f, enemy.transform.position.y); // it stands on the ground
        Hold(LevelRoot, "TouchController/Attack");
        EngineLoop.Step();
        Release(LevelRoot, "TouchController/Attack");
        Assert.Equal(MyBear.ActionState.Attack1, bear.state);
        bear.SendMessage(blow);
        GameObject shot = SceneObject("Bullet1(Clone)");
        Assert.Equal(id >= 3, shot != null);
        if (shot != null)
        {
            EngineLoop.Run(5);
            Touch(shot.GetComponent<Collider>(), enemy.GetComponent<Collider>()); // the shot flies into the enemy
        }
        Assert.Equal(enemy.hpMax - bear.getDamage(), enemy.hp);

        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));
        Hold(LevelRoot, "TouchController/Jump");
        EngineLoop.Run(10);
        Release(LevelRoot, "TouchController/Jump");
        float top = 0;
        Assert.True(EngineLoop.RunUntil(() =>
        {
            top = System.Math.Max(top, bear.transform.position.y);
            return top > 1 && bear.transform.position.y == 0
                && (bear.state == MyBear.ActionState.Idle || bear.state == MyBear.ActionState.Run);
        }, 300), "the bear did not land: " + bear.state + " at y = " + bear.transform.position.y);
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>Each bear lifts a barrel ahead of it over its head (its hold point, at its lift speed), throws it
    /// with the attack button, and the thrown barrel hurts the enemy it meets and breaks.</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ABearLiftsABarrelAndThrowsItAtAnEnemy(int id)
    {
        MyBear bear = EnterLevel(0, 0, id);
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200)); // the opening clip ends
        BarrelItem barrel = PlaceBarrel();
        Lift(bear, barrel);
        Assert.Equal(bear.raiseBox2.position, barrel.transform.position);

        Hold(LevelRoot, "TouchController/Attack");
        EngineLoop.Step();
        Release(LevelRoot, "TouchController/Attack");
        Assert.Equal(MyThron.BoxState.IdleThrow, barrel.curState);
        Enemy1 enemy = PlaceEnemy<Enemy1>("Enemy1", barrel.transform.position);
        Touch(barrel, enemy.GetComponent<Collider>());
        Assert.True(enemy.hp < enemy.hpMax);
        Assert.False(barrel.m_barrel.activeSelf); // broken
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>Each pet (owned and chosen) comes into the level, and the level is left through the pause panel.</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ALevelIsLeftWithEachPet(int pet)
    {
        StartGame();
        RunToLobby();
        OpenLevelMap(); // the cover shows pet 0; the menu brings back the chosen one
        GameBean.player_petLv[pet] = 0;
        GameBean.player_selectPetID = pet;
        EnterLevelFromLobby(0, 0);
        Assert.Equal("Pet" + (pet + 1) + "(Clone)", GameingController.Instance.PenguinControllerMemory.name);

        Press(LevelRoot, "Pause");
        Press(LevelRoot, "Suspended/BackLobby");
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.lobby, 200));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
