/*
 * Reacts to Boss2.isSkill3 through a two-step switch. On the first frame it sees the flag, it
 * plays its particle and disables its BoxCollider. After huifuTimeMax seconds it stops the
 * particle, re-enables the collider and clears the flag on the boss.
 */
using UnityEngine;

public class Boss2DestroyFutai : MonoBehaviour
{
    public float huifuTimeMax = 4f;

    public Boss2 boss;

    private float huifuTime;
    private BoxCollider boxColl;

    /// <summary>
    /// 0 means waiting to start and 1 means counting down; while isSkill3 is false, Update does
    /// nothing.
    /// </summary>
    private int state;

    public ParticleSystem _particle;

    public void Awake()
    {
        boxColl = GetComponent<BoxCollider>();
        if (_particle)
        {
            _particle.Stop();
        }
    }

    void Update()
    {
        if (boss.isSkill3)
        {
            switch (state)
            {
                case 0:
                    if (_particle)
                    {
                        _particle.Play();
                    }
                    boxColl.enabled = false;
                    state = 1;
                    break;
                case 1:
                    huifuTime += Time.deltaTime;
                    if (huifuTime > huifuTimeMax)
                    {
                        if (_particle)
                        {
                            _particle.Stop();
                        }
                        huifuTime = 0;
                        // Clearing the boss flag here ends the cycle, and the next skill3Att call
                        // starts it again.
                        boss.isSkill3 = false;
                        boxColl.enabled = true;
                        state = 0;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
