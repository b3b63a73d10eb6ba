/*
 * A breakable scene object that can also be lifted and thrown by the player. Start picks its tag
 * by whether a Rigidbody exists and subscribes UnderAttackByBear to the shared MyActor.atcEvent. A
 * bear hit that is in range and passes the facing check lowers m_hp. At zero, Die plays a sound,
 * drops loot, hides the mesh and colliders and plays m_suile; Update destroys the object once that
 * particle system stops. SetBoxState is called from outside to switch physics, parent and
 * colliders for carrying, throwing and dropping, while Run moves the item toward the carry point
 * each frame during Raise.
 */
using System.Collections.Generic;
using UnityEngine;

public class CactiItem : Sceneitem
{
    public ParticleSystem m_suile;

    public int attackDamage;

    private float m_bearAtkDis;

    public SkinnedMeshRenderer m_meshRenderer;

    public BoxCollider[] m_boxCollider;

    /// <summary>
    /// Carry target taken from the player's raiseBox2; it is refreshed every frame during Raise
    /// because the player keeps moving.
    /// </summary>
    private Vector3 raisePos;

    public Vector3 thronForce;

    /// <summary>
    /// thronForce with its x scaled by the player's dir. For example, thronForce (300, 200, 0) with
    /// dir -1 gives (-300, 200, 0), a throw to the left.
    /// </summary>
    private Vector3 thronForceTemp;

    public Rigidbody m_rigidbody;

    public MyBear m_playerController;

    /// <summary>
    /// Becomes true only in the Raise state, so only an item that has been carried hurts enemies or
    /// breaks on impact.
    /// </summary>
    private bool isCanAttack;

    /// <summary>
    /// SetBoxState indexes entries 0 and 1, so the object needs at least two BoxColliders.
    /// </summary>
    private BoxCollider[] boxColliders;

    private void Start()
    {
        if (m_anim == null)
        {
            m_anim = GetComponent<Animation>();
        }
        if (m_rigidbody == null)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }
        // The tag also picks the loot, because dropItem passes it to GameingController.dropItem.
        if (m_rigidbody == null)
        {
            tag = "Scene_Grass";
        }
        else
        {
            tag = "Box2";
        }
        // Turning off looping lets isPlaying become false, and Update waits for that before it
        // destroys the object.
        m_suile.loop = false;
        m_isDie = false;
        // With hp 1, any hit with atkNum of 1 or more breaks the item.
        m_hp = 1;
        m_bearAtkDis = BearMainController.s_bearMainController.ConstantValueControllerMemory.attackDis;
        // The handler is removed in Update before the destroy and again in OnDestroy; removing a
        // delegate that is no longer subscribed does nothing.
        MyActor.atcEvent += new MyActor.atcDelegate(UnderAttackByBear);
        m_boxCollider = GetComponents<BoxCollider>();
        brokenEffect.gameObject.SetActive(value: false);
        m_suile.gameObject.SetActive(value: false);
        if (boxColliders == null)
        {
            boxColliders = GetComponents<BoxCollider>();
        }
        // Only the first collider is forced on here; the second keeps its scene setting until
        // SetBoxState runs.
        if ((bool)boxColliders[0])
        {
            boxColliders[0].enabled = true;
        }
        isCanAttack = false;
    }

    private void Update()
    {
        // The object is kept alive, hidden, until the break particles finish.
        if (m_isDie && !m_suile.isPlaying)
        {
            // Dropped from the near-item list so the controller holds no reference to a destroyed
            // object.
            ItemSceneController.Instance.SceneNearitemList.Remove(base.gameObject);
            MyActor.atcEvent -= new MyActor.atcDelegate(UnderAttackByBear);
            Object.Destroy(base.gameObject);
        }
        // Destroy takes effect at the end of the frame, so Run still executes in the frame that
        // requests it.
        Run();
    }

    private void OnDestroy()
    {
        MyActor.atcEvent -= new MyActor.atcDelegate(UnderAttackByBear);
    }

    /// <summary>
    /// Ignores hits once the item is dead. A hit counts only if the player is within dis. When
    /// isDir is set, the player must also face the item: if the player is at x 2 and the item at x
    /// 5, num is -1 and bearDir must be 1.
    /// </summary>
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
        if (!(m_playerObj == null) && !(Vector3.Distance(base.transform.position, m_playerObj.transform.position) > dis))
        {
            bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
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
            // atkNum is subtracted straight from hp, so with the starting hp of 1 a single hit is
            // enough.
            m_hp -= atkNum;
            if (m_hp <= 0)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// Runs in this order: sound chosen by m_curType, then loot, then colliders and mesh off, then
    /// particles. Setting m_isDie last hands the object over to Update for destruction.
    /// </summary>
    private void Die()
    {
        if (m_curType == OrganBase.OrganType.xianrenzhang)
        {
            AudioController.Instance.PlayGameSound(AudioController.Instance.m_kill_grassClip);
        }
        else if (m_curType == OrganBase.OrganType.guanzi)
        {
            AudioController.Instance.PlayGameSound(AudioController.Instance.m_kill_jar);
        }
        Debug.LogError("音效： " + base.gameObject.name);
        dropItem();
        for (int i = 0; i < m_boxCollider.Length; i++)
        {
            m_boxCollider[i].enabled = false;
        }
        m_meshRenderer.enabled = false;
        m_suile.gameObject.SetActive(value: true);
        m_suile.Play();
        m_isDie = true;
    }

    private void dropItem()
    {
        GameingController.Instance.dropItem(tag, base.transform.position);
    }

    /// <summary>
    /// A player touching the item plays its animation. Impact damage applies only after a throw:
    /// gravity is off while the item is carried, and isCanAttack is set only by Raise.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && (bool)m_anim)
        {
            m_anim.CrossFade("CactiAnim", 0.1f);
        }
        if ((bool)m_rigidbody && m_rigidbody.useGravity && isCanAttack)
        {
            if (other.CompareTag("Enemy"))
            {
                other.gameObject.GetComponent<MyActor>().UnderAttackBySkill(attackDamage);
                // Subtracting 999 makes sure hp reaches zero whatever its value.
                m_hp -= 999;
                Die();
            }
            else if (other.CompareTag("Map") || other.CompareTag("Box1") || other.CompareTag("Box2") || other.CompareTag("Box3"))
            {
                Debug.Log("other tag is " + other.tag);
                m_hp -= 999;
                Die();
            }
        }
    }

    /// <summary>
    /// Returns early on the current state, so a repeated call does not apply the throw force a
    /// second time. Missing references are fetched on first use, so this can run before Start.
    /// </summary>
    public override void SetBoxState(MyThron.BoxState state)
    {
        if (state == curState)
        {
            return;
        }
        if (m_rigidbody == null)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }
        if (m_playerController == null)
        {
            m_playerController = GameingController.Instance.PlayerControllerMemory;
        }
        if (boxColliders == null)
        {
            boxColliders = GetComponents<BoxCollider>();
        }
        curState = state;
        switch (curState)
        {
            // Resting state: collider 0 is off, collider 1 is on, and physics is live.
            case MyThron.BoxState.None:
                boxColliders[0].enabled = false;
                boxColliders[1].enabled = true;
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                break;
            // Kinematic and parented to the player so it follows the player's motion; both
            // colliders are off so the carry does not collide. Run moves it up to raisePos.
            case MyThron.BoxState.Raise:
                raisePos = GameingController.Instance.PlayerControllerMemory.raiseBox2.position;
                m_rigidbody.useGravity = false;
                m_rigidbody.isKinematic = true;
                base.transform.parent = m_playerController.transform;
                boxColliders[0].enabled = false;
                boxColliders[1].enabled = false;
                isCanAttack = true;
                break;
            // The item is unparented under the ItemSceneController, physics is restored and the
            // impulse is applied once; the carry-time isCanAttack stays true, so contacts now do
            // damage.
            case MyThron.BoxState.IdleThrow:
                thronForceTemp = new Vector3((float)GameingController.Instance.PlayerControllerMemory.dir * thronForce.x, thronForce.y, 0f);
                base.transform.parent = ItemSceneController.Instance.transform;
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(thronForceTemp);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                break;
            case MyThron.BoxState.RunThrow:
                thronForceTemp = new Vector3((float)GameingController.Instance.PlayerControllerMemory.dir * thronForce.x, thronForce.y, 0f);
                base.transform.parent = ItemSceneController.Instance.transform;
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(thronForceTemp);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                break;
            // Same as the throw cases, but uses m_dropForce in place of thronForce.
            case MyThron.BoxState.Drop:
                thronForceTemp = new Vector3((float)GameingController.Instance.PlayerControllerMemory.dir * m_dropForce.x, m_dropForce.y, 0f);
                base.transform.parent = ItemSceneController.Instance.transform;
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(thronForceTemp);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                break;
            default:
                return;
            case MyThron.BoxState.SetPlayer:
                break;
            case MyThron.BoxState.ReadyOption:
                break;
            case MyThron.BoxState.Push:
                break;
            case MyThron.BoxState.RaiseIdle:
                break;
        }
    }

    /// <summary>
    /// Only Raise does work. The item moves toward raisePos at raiseBox1Time units per second, and
    /// within 0.1 it snaps to raiseBox2, puts the player in RaiseIdle and clears isRaiseBox.
    /// </summary>
    private void Run()
    {
        switch (curState)
        {
            case MyThron.BoxState.Raise:
                raisePos = GameingController.Instance.PlayerControllerMemory.raiseBox2.position;
                base.transform.position = Vector3.MoveTowards(base.transform.position, raisePos, m_playerController.raiseBox1Time * Time.deltaTime);
                if (Vector3.Distance(base.transform.position, raisePos) < 0.1f)
                {
                    m_playerController.setPlayerState(MyBear.ActionState.RaiseIdle);
                    base.transform.position = m_playerController.raiseBox2.transform.position;
                    m_playerController.isRaiseBox = false;
                }
                break;
            case MyThron.BoxState.None:
                break;
            case MyThron.BoxState.SetPlayer:
                break;
            case MyThron.BoxState.ReadyOption:
                break;
            case MyThron.BoxState.Push:
                break;
            case MyThron.BoxState.RaiseIdle:
                break;
            case MyThron.BoxState.IdleThrow:
                break;
            case MyThron.BoxState.RunThrow:
                break;
            case MyThron.BoxState.Drop:
                break;
        }
    }
}
