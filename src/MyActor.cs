/*
 * Base for combat actors: it does no damage handling itself, leaving empty virtual hooks for
 * damage, setup, direction and reset that subclasses override. The static atcEvent carries attacks
 * to every subscribed actor, and showAttNum spawns pooled floating damage text above the actor.
 */
using UnityEngine;

public class MyActor : MonoBehaviour
{
    public delegate void atcDelegate(int bearAtk, float dis, Vector2 attPower, bool isDir);
    /// <summary>
    /// Static, so one subscriber list is shared by every MyActor; resetAtcEvent clears it for all
    /// of them.
    /// </summary>
    public static event atcDelegate atcEvent;

    public enum AttackType
    {
        Bear,
        Box,
        Ememy
    }

    public enum enemyType
    {
        Ordinary,
        Elite,
        Boss
    }

    public MyThron m_boxAI;

    [HideInInspector]
    public Material m_material;
    public int dir;
    [HideInInspector]
    public float buffTime;
    public int hp = 10;
    public float hpMax = 10;
    public ParticleSystem attckAllScreen;
    public ParticleSystem supperStartEffect;
    public ParticleSystem supperEffect;
    public ParticleSystem hpEfect;
    public GameObject[] attackEffect;
    [HideInInspector]
    public bool isScriptControl;
    [HideInInspector]
    public int scriptState;
    /// <summary>
    /// Set to true by GameingController on enemies spawned as drops.
    /// </summary>
    public bool isClone = false;
    protected float hpDownSpeed = 0.016f;
    public void resetAtcEvent()
    {
        atcEvent = null;
    }
    /// <summary>
    /// Raises atcEvent with the damage, distance, force and direction flag; with no subscribers
    /// nothing happens.
    /// </summary>
    public void addAtcEvent(int atcDamage, float attackdis, Vector2 attPower, bool isDir = true)
    {
        if (atcEvent != null)
        {
           

            atcEvent(atcDamage, attackdis, attPower, isDir);
        }
    }
    public virtual void UnderAttack(int damage, MyActor.AttackType type)
    {

    }
    /// <summary>
    /// Base setup tags the object Player and moves it to TagLayerManager.Layer_Player; overrides
    /// that skip the base call lose this.
    /// </summary>
    public virtual void Initlization(GameingController gameingController)
    {
        tag = "Player";
        gameObject.layer = TagLayerManager.Layer_Player;
    }
    public virtual void UnderAttackBySkill()
    {
    }
    public virtual void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
    }
    public virtual void UnderAtcByPetSkill()
    {
    }
    public virtual void UnderAttackBySkill(int damage)
    {
    }
    /// <summary>
    /// Takes floating text from the spawn pool, places it 2 units above the actor and shows, e.g.,
    /// "-15" for damage 15; showString is set before IniFunc runs.
    /// </summary>
    public void showAttNum(int damage)
    {
        GameObject underSetNum = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("underAttackFont");
        underSetNum.SetActive(true);
        underSetNum.transform.position = transform.position + new Vector3(0, 2, 0);
        UnderAttackFont underAttackFont = underSetNum.GetComponent<UnderAttackFont>();
        underAttackFont.showString = "-" + damage;
        underAttackFont.IniFunc();
    }
    public virtual void setDir(int value)
    {
    }
    public virtual void Rest()
    {

    }
    public virtual void InitFunc()
    {

    }
}
