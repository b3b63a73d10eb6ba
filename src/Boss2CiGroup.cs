/*
 * Hands the boss's attack value from skill1Fire down to its Boss2Ci.
 */
using UnityEngine;

public class Boss2CiGroup : MonoBehaviour
{
    public Boss2Ci ci;

    public void reset(int att)
    {
        ci.att = att;
    }
}
