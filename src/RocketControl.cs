/*
 * A homing projectile that speeds up to rocketSpeedMax and steers in the x-y plane toward one unit
 * above its target, using FUNC angle helpers. Hitting a tagged collider damages that object's
 * component by att. Hits on the map, operation boxes, enemies, barrels and Box2 also spawn an
 * explosion and destroy the rocket. A rocket initialised without a target destroys itself after
 * destroyTime seconds.
 */
using UnityEngine;
using System;

public class RocketControl : MonoBehaviour
{
    [HideInInspector]
    public Transform target;
    public float rocketSpeed = 5;//飞弹飞行速度
    public float rocketSpeedMax = 25;//飞弹飞行速度
    [HideInInspector]
    public float axuanzhuan = 15;//飞弹转向速度
    float offx;//水平偏移量
    float offy;//竖直偏移量
    float endAngle;//末尾角度，飞弹注视末尾角度
    int att;//攻击力
    float destroyTime = 3;//飞弹毁灭时间
    public GameObject destroyEff;//爆炸特效
    Vector3 temp;
    MyActor m_actor;
    /// <summary>
    ///  飞弹初始化 角度随便传 因为自己根据目标会旋转注视
    /// </summary>
    /// <param name="mc"></param>角色脚本
    /// <param name="dirs"></param>未用到
    /// <param name="att">攻击力</param>
    public void init(MyActor mc, int dirs, int att)
    {
        m_actor = mc;
        this.att = att;
        // Only rockets with no target at init get the timed destroy; a targeted rocket lasts until
        // something it hits destroys it.
        if(target==null)
        Destroy(gameObject, destroyTime);
    }

    public void Update()
    {
        // Speed grows by 2 per second, so from 5 it reaches the cap of 25 after 10 seconds.
        rocketSpeed += 2 * Time.deltaTime;
        if (rocketSpeed > rocketSpeedMax)
        {
            rocketSpeed = rocketSpeedMax;
        }
        if (target)
        {
            // temp is only written while a target exists, so the rocket keeps steering toward the
            // last known point after the target is gone.
            temp = target.position+Vector3.up;//转向的目标
        } 
        // If temp was never set, the rocket just climbs straight up at double speed.
        if (temp == Vector3.zero)
        {
            transform.position = Vector3.MoveTowards(transform.position,transform.position+Vector3.up*10, rocketSpeed *2* Time.deltaTime);
            return;
        }
        endAngle = FUNC.getAngle(transform.position.x,transform.position.y,temp.x,temp.y);
        // A helper result of 1 or -1 turns the z angle by 10 degrees per frame in that direction.
        // Any other result snaps the rotation straight to endAngle.
        if (FUNC.getStartAngelToEndAngleType(transform.rotation.eulerAngles.z, endAngle, axuanzhuan) == 1)
        {
            transform.rotation = Quaternion.Euler(new Vector3( 0, 0, transform.rotation.eulerAngles.z + 10));
        }
        else
            if (FUNC.getStartAngelToEndAngleType(transform.rotation.eulerAngles.z, endAngle, axuanzhuan) == -1)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z - 10));
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, endAngle));
            }//修整角度
        // Each frame the rocket moves rocketSpeed * deltaTime * 2 along its current z angle, split
        // into x and y by getX_ and getY_.
        offx = FUNC.getX_(transform.rotation.eulerAngles.z, rocketSpeed * Time.deltaTime*2);
        offy = FUNC.getY_(transform.rotation.eulerAngles.z, rocketSpeed * Time.deltaTime*2);
        transform.position = transform.position + new Vector3(offx, offy, 0);//设置位置
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Map" || other.tag == "Scene_OperationBox")
        {
            showDestoryEffect();
        }
        else if (other.tag == "Enemy")
        {
            // A failure during an enemy hit is logged and then rethrown.
            try
            {
                showDestoryEffect();
                attPlayer(other.GetComponent<MyActor>());
            }
            catch (Exception)
            {
                Debug.Log("子弹攻击出错!");
                throw;
            }
        }
        else if (other.tag == "Scene_Grass")
        {
            // Grass, Organ and Box3 hits deal damage without exploding, so the rocket keeps flying
            // through them.
            other.GetComponent<Sceneitem>().UnderAttackByBear(att, 9999, Vector2.zero, false);
        }
        else if (other.tag == "Scene_Barell" || other.CompareTag("Box2"))
        {
            other.GetComponent<Sceneitem>().UnderAttackByBear(att, 9999, Vector2.zero, false);
            showDestoryEffect();
        }
        else if (other.tag == "Organ")
        {
            other.GetComponent<OrganBase>().UnderAttack(att, 9999, Vector2.zero, false);
        }
        else if (other.CompareTag("Box3"))
        {
            other.GetComponent<Sceneitem>().UnderAttackByBear(att, 9999, Vector2.zero, false);
        }

    }

    private void showDestoryEffect()
    {
        // The explosion spawns at the rocket's position and is removed after 1.2 seconds, then
        // OnDestroy removes the rocket itself.
        GameObject objDestory = Instantiate(destroyEff) as GameObject;
        objDestory.transform.position = transform.position;
        Destroy(objDestory, 1.2f);
        OnDestroy();
    }

    private void attPlayer(MyActor target)
    {
        target.UnderAttack(att, 9999, Vector2.zero, false);
    }

    public void OnDestroy()
    {
        Destroy(gameObject);
    }
}
