/// <summary>
/// Names eleven behaviour states, starting with an initial wait state.
/// </summary>
public enum AI_TYPE
{
    type_startWait,
    type_idel,
    type_idel_avoidDiCi,
    type_left,
    type_right,
    type_jump,
    type_jump2,
    type_attack,
    type_MoveToRaiseTong,
    type_PushTong,
    type_MoveTo2Layer,
}
