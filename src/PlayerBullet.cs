/*
 * A straight-flying bullet: init sets its direction and damage, Update moves it along world x and
 * removes it when its lifetime runs out, and each trigger contact is handled by tag. That handling
 * decides whether damage is passed on and whether the bullet is removed.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
	//子弹的属性
	//附带属性

	int att;
	public float speed=15.0f;
	public int dir =-1;
	public float desTime=5;//子弹飞行的持续时间
	
	
	/// <summary>
	/// A dirs of -1 or 1 turns the model to face its travel; any other value keeps the rotation but
	/// still scales the speed in Update.
	/// </summary>
	public void init(MyActor mc,int dirs,int att)
	{

		dir = dirs;
		this.att = att;
		if (dir == -1)
		{

			transform.rotation = Quaternion.Euler(90, -90, 0);
		}
		else if (dir == 1)
		{

			//为了保证不射中自己
			transform.rotation = Quaternion.Euler(90, 90, 0);//方向调整

		}
}
	
	// Update is called once per frame
	public void Update ()
	{

		// For example, at speed 15 with a 0.02 s frame and dir -1, the bullet moves 0.3 units
		// left.
		gameObject.transform.position += Vector3.right * speed*Time.deltaTime*(float)dir;

		desTime-=Time.deltaTime;
		if(desTime<=0)
		{
			//如果没有命中
			showDestoryEffect();
		}

	

    }

	public void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Map" || other.tag == "Scene_OperationBox")
		{
			showDestoryEffect();
		
		}
		else if (other.tag == "Enemy" )
		{
			try
			{
				showDestoryEffect();
				attPlayer(other.GetComponent<MyActor>());//攻击玩家
			}
			catch (System.Exception)
			{
				Debug.Log("子弹攻击出错!");
				throw;
			}
		}
		else if(other.tag == "Scene_Grass")
		{
			// Grass takes damage but the bullet keeps flying, as it does for Organ.
			other.GetComponent<Sceneitem>().UnderAttackByBear(att,9999,Vector2.zero,false);
		}
		else if (other.tag == "Scene_Barell" || other.tag == "Box2") //爆炸桶和obox摧毁动画需要打击消失
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(att,9999,Vector2.zero,false);
			showDestoryEffect();
		}
		else if (other.tag == "Organ")
		{
			other.GetComponent<OrganBase>().UnderAttack(att,9999,Vector2.zero,false);
		}
		else if (other.CompareTag("Box3") || other.CompareTag("Box1"))
		{
			showDestoryEffect();
			other.GetComponent<Sceneitem>().UnderAttackByBear(att, 9999, Vector2.zero, false);
		}


	}

    private void showDestoryEffect()
    {
        OnDestroy();
    }


    void attPlayer(MyActor target)
	{
		target.UnderAttack(att,9999,Vector2.zero,false);
	}
	
	public void OnDestroy()
	{
		Destroy (gameObject);
	}
}
