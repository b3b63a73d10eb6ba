/*
 * Declares three option enums for tweens or animations: play direction, when to disable
 * afterwards, and whether to enable first.
 */
using UnityEngine;

using Spine;
using AnimationState = Spine.AnimationState;

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward hold -1 and +1, with the neutral choice at zero.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
