using UnityEngine;

/// <summary>
/// 熊技能管理器. Releases the props used from the level's prop buttons (PropButton), by shop item
/// id: 0 grow, 1 invincible, 2 heal, and takes the animation events of the bear's skill.
/// </summary>
public class BearSkillController : MonoBehaviour
{
    public static BearSkillController s_skillController = null;

    public enum skill0State
    {
        end,
    }

    /// <summary>
    /// 道具: the ids are the shop item ids (DATA_ShopItem).
    /// </summary>
    public enum PropType
    {
        grow = 0,       // 变大
        invincible = 1, // 无敌
        heal = 2,       // 回血
    }

    /// <summary>
    /// Time left of the invincible prop; the bear is invincible while it is above 0.
    /// </summary>
    private float invincibleTime;

    private void Awake()
    {
        s_skillController = this;
    }

    private void OnDestroy()
    {
        if (s_skillController == this)
        {
            s_skillController = null;
        }
    }

    private MyBear Bear
    {
        get { return BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory; }
    }

    internal void ReleaseSkillByID(int id)
    {
        switch ((PropType)id)
        {
            case PropType.grow:
                Debug.Log("道具 变大");
                // MyBear ends the grow itself after shopItem[0].buffTime.
                Bear.ReleseProp1();
                break;
            case PropType.invincible:
                Debug.Log("道具 无敌");
                float time = GameData.DATA_ShopItem[1].buffTime;
                // Pet 2's passive changes prop durations, as on the prop button.
                if (GameBean.player_selectPetID == 2)
                {
                    time = MyTools.PetPassiveSkillsValus(time);
                }
                // A second use while it lasts starts the time again.
                invincibleTime = time;
                Bear.isSupperProp2 = true;
                for (int i = 0; i < Bear.wudiList.Length; i++)
                {
                    Bear.wudiList[i].Play();
                }
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_item_invincibleClip);
                break;
            case PropType.heal:
                Debug.Log("道具 回血");
                BearMainController.s_bearMainController.BearGameCacheControllerMemory.Aspirine();
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        if (invincibleTime <= 0)
        {
            return;
        }
        invincibleTime -= Time.deltaTime;
        if (invincibleTime <= 0)
        {
            invincibleTime = 0;
            MyBear bear = Bear;
            if (bear != null)
            {
                bear.isSupperProp2 = false;
                for (int i = 0; i < bear.wudiList.Length; i++)
                {
                    bear.wudiList[i].Stop();
                }
            }
        }
    }

    /// <summary>
    /// Animation event at the blow of the bear's skill: every enemy on screen takes the bear's
    /// attack.
    /// </summary>
    public void SkillAttackTimePoint()
    {
        System.Collections.Generic.List<GameObject> enemyList = ItemSceneController.Instance.getEnemysInScreen();
        for (int i = 0; i < enemyList.Count; i++)
        {
            MyActor enemy = enemyList[i].GetComponent<MyActor>();
            if (enemy != null)
            {
                enemy.UnderAttackBySkill(Bear.getDamage());
            }
        }
    }

    /// <summary>
    /// Animation event at the end of the bear's skill: the bear goes back to its normal states.
    /// </summary>
    public void SetBearSkill0State(skill0State state)
    {
        if (state == skill0State.end)
        {
            Bear.skillEnd();
        }
    }
}
