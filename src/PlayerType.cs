
/// <summary>
/// Which bear a heal is for (GameingCacheController.Aspirine): the player's bear, or the arena
/// (LeiTaiSai) opponent, whose HP is kept apart in bearCurHP_LTS.
/// Not the same type as the nested MyBear.PlayerType, which tells a player bear from an AI bear.
/// </summary>
public enum PlayerType
{
    BEAR,       // 玩家的熊
    BEAR_LTS,   // 擂台赛对手熊
}
