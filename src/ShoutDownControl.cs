/*
 * Plays a looping Spine animation for the length of the selected pet's buff. It switches to a
 * second loop for the final second, then despawns the object through the spawn pool manager when
 * the time is up. Init resets the timer and animation and must run before Update does anything.
 */
using UnityEngine;

public class ShoutDownControl : MonoBehaviour {

    private Spine.Unity.SkeletonAnimation m_anim;

    private DataPet m_petSkill;
    private float m_timer;

    private bool isFinised;
    public void Init()
    {
        if (m_anim == null)
        {
            m_anim = gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
        }
        if (m_petSkill == null)
        {
            m_petSkill = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        }

        isFinised = false;
        m_timer = 0;
        m_anim.AnimationName = "action_0";
        m_anim.loop = true;
        m_anim.Reset();
    }
	
	void Update () {
        // Until Init loads m_petSkill, Update does nothing.
        if(m_petSkill == null)
        {
            return;
        }

        m_timer += Time.deltaTime;
        if(m_timer > m_petSkill.buffTime - 1)
        {
            if (!isFinised)
            {
                isFinised = true;
                m_anim.AnimationName = "action_1";
                m_anim.loop = true;
                m_anim.Reset();
            }
        }

        if (m_timer >= m_petSkill.buffTime)
        {
            Debug.Log("宠物二的技能播放结束，闹钟消失");

            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.gameObject);

        }


    }
}
