/*
 * A plant that breaks on a single qualifying bear hit. Start tags it as grass and subscribes to
 * MyActor.atcEvent. A hit in range that passes the facing check runs playEffect, which shows
 * brokenEffect, hides the mesh, drops loot and schedules HideEffect for 0.7 seconds later.
 * HideEffect hides the effect and calls Die, which unsubscribes and destroys the object.
 */
using UnityEngine;

public class FlowersItem : Sceneitem
{
    private void Start()
    {
        tag = "Scene_Grass";
        MyActor.atcEvent += new MyActor.atcDelegate(UnderAttackByBear);
    }

    private void OnDestroy()
    {
        MyActor.atcEvent -= new MyActor.atcDelegate(UnderAttackByBear);
    }

    public override void UnderAttackByBear(int atkNum, float dis, Vector2 attPower, bool isDir)
    {
        if (m_hp <= 0 || m_isDie)
        {
            return;
        }
        if (m_playerObj == null)
        {
            m_playerObj = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj;
        }
        if (m_playerObj == null)
        {
            return;
        }
        // m_myAction is fetched before the range check, so this happens even for hits that miss.
        m_myAction = m_playerObj.GetComponent<MyActor>();
        if (!(Vector3.Distance(base.transform.position, m_playerObj.transform.position) > dis))
        {
            bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
            // The facing rule is the same as CactiItem's: a player to the right of the flower must
            // face -1.
            int num = ((BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < base.gameObject.transform.position.x) ? (-1) : 1);
            if (isDir)
            {
                if (num == -1)
                {
                    if (bearDir != 1)
                    {
                        return;
                    }
                }
                else if (bearDir != -1)
                {
                    return;
                }
            }
            // Loot and effect run before hp drops, and nothing checks hp afterward; m_isDie is set
            // first so the guard above stops later hits.
            m_isDie = true;
            Shake();
            playEffect();
            m_hp -= atkNum;
        }
    }

    /// <summary>
    /// Has no body, so both calls to it do nothing.
    /// </summary>
    public void Shake()
    {
    }

    public void playEffect()
    {
        if ((bool)brokenEffect)
        {
            brokenEffect.gameObject.SetActive(value: true);
        }
        if ((bool)m_skinnedMesReader)
        {
            m_skinnedMesReader.gameObject.SetActive(value: false);
        }
        if ((bool)m_meshRender)
        {
            m_meshRender.enabled = false;
        }
        DropItem();
        // Invoke finds HideEffect by its name, so renaming that method stops the break from
        // finishing without any compile error.
        Invoke("HideEffect", 0.7f);
    }

    private void HideEffect()
    {
        if ((bool)brokenEffect)
        {
            brokenEffect.gameObject.SetActive(value: false);
        }
        if ((bool)m_skinnedMesReader)
        {
            m_skinnedMesReader.gameObject.SetActive(value: false);
        }
        Die();
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the lines after it still run on this object.
    /// </summary>
    public void Die()
    {
        MyActor.atcEvent -= new MyActor.atcDelegate(UnderAttackByBear);
        Object.Destroy(base.gameObject);
        m_isDie = true;
        base.gameObject.SetActive(value: false);
        brokenEffect.gameObject.SetActive(value: true);
        Shake();
        m_playerObj = null;
    }

    public void DropItem()
    {
        // The loot is keyed by the tag, which Start sets to Scene_Grass.
        GameingController.Instance.dropItem(tag, base.transform.position);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && m_anim != null)
        {
            m_anim.CrossFade("gongjicao", 0.1f);
        }
    }
}
