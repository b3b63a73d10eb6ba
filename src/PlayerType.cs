
/// <summary>
/// Which bear a heal is for (GameingCacheController.Aspirine): BEAR is the player's bear; Aspirine
/// treats any other value as the arena (LeiTaiSai) opponent, whose HP is kept apart in bearCurHP_LTS.
/// Not the same type as the nested MyBear.PlayerType, which tells a player bear from an AI bear.
/// </summary>
public enum PlayerType
{
    BEAR,       // 玩家的熊
}
