/*
 * A box thrown by the pet's skill. Throw resets it, turns on physics, pushes it toward the pet's
 * facing side and tweens its scale. When the player hits it from the front, it may play its open
 * clip and schedule its own despawn, and it spawns drop items chosen from GameData.Data_Pet1Drop.
 * Init collects the player, rigidbody and pet from GameingController.Instance, subscribes
 * UnderAttackByBear to MyActor.atcEvent, closes the box and picks one drop id by a probability
 * roll. DropItem unsubscribes once the items are spawned. isEnable follows OnEnable and OnDisable,
 * so an inactive pooled box ignores attacks.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animation))]
public class Pet1BoxControl : Sceneitem {
		public Animation m_animation;
		private Rigidbody m_rigidbody;
		private MyBear m_bear = null;
		private	MyPet m_pet=null;
		public Vector3 m_throwForce;
		public Vector3 m_startScale;
		public Vector3 m_endScale;
		public float m_scaleTime;
		public GameObject[] m_effect;
		private bool isAttacked=false;
		public bool isEnable=false;


		//装备对象
		public GameObject[] DropItemObj;
		Pet1BoxDropData petDropData=new Pet1BoxDropData();

		/// <summary>
		/// 掉落之和 控制压入的 id 和 nums
		/// </summary>

		private List<int> dropId = new List<int>();
		private List<int> dropNum = new List<int>();
		GameObject obj;
		Vector3 pos;

		int tempIndex=0;

		GameObject dropItem;

		Rigidbody dropRig;


		/// <summary>
		/// Rotation used only for items with drop id 0.
		/// </summary>
		Quaternion itemQua = Quaternion.Euler(90,0,0);
		Vector3 itemPos = Vector3.zero;

		void Awake(){
			gameObject.layer = TagLayerManager.Layer_Box3;
			base.tag = "Box3";
			if (m_animation == null) {
				m_animation = GetComponent<Animation> ();
			}
			// Init returns early if GameingController.Instance is not set yet, so Throw runs it
			// again.
			Init ();
		}
		void OnEnable(){
				isEnable = true;
				if (m_animation == null) {
						m_animation = GetComponent<Animation> ();
				}
		}
		void OnDisable(){
			isEnable = false;
		}

		public void Throw(){
				// Running Init on every throw resubscribes a pooled box, resets its scale and
				// state, and rerolls its drop.
				Init ();
				m_rigidbody.useGravity = true;
				m_rigidbody.isKinematic=false;
				// The x force is multiplied by the pet's dir, so a pet facing left (-1) throws the
				// box to the left.
				m_rigidbody.AddForce (new Vector3(m_throwForce.x * m_pet.dir, m_throwForce.y, 0),ForceMode.Force);
				transform.DOScale (m_endScale, m_scaleTime);
		}

		public void PlayEffect(){
				m_effect [0].SetActive (true);
				m_effect [1].SetActive (true);
		}

		public override void UnderAttackByBear(int damage , float dis,Vector2 attPower, bool isDir){
			// An inactive box, or one already opened, ignores attacks.
			if(!isEnable){
					return;
			}
			if (isAttacked) {
				return;
			}

			if (MyTools.isFront (GameingController.Instance.PlayerControllerMemory.gameObject, gameObject, GameingController.Instance.PlayerControllerMemory.dir)) {
				
				// dis above 888 opens the box outright. Otherwise it also requires the box to be
				// in front of m_bear.
				if (dis > 888) {
					//倒放 开箱子
					m_animation.CrossFade ("Pet1_BoxOpen", 0.1f);
					Invoke("DesMe",4);
				}else{
					if (MyTools.isFront (m_bear.gameObject, gameObject, m_bear.dir)) {
						//播开宝箱的动画
						m_animation.CrossFade ("Pet1_BoxOpen", 0.1f);
						Invoke("DesMe",4);
					}
				}
				// isAttacked and DropItem run even when no open clip played, so each box drops its
				// loot once.
				isAttacked = true;
				//实例化物体 增加物理效果
				DropItem();
			}
		}
		

		/// <summary>
		/// 宝箱四秒后删除
		/// </summary>
		private void DesMe(){
			Debug.Log("4秒后删除宝箱");
			// The box is returned to the spawn pool rather than destroyed.
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
		}

		/// <summary>
		/// 掉落
		/// </summary>
		private void DropItem(){
				PlayEffect();
				// Items spawn one unit above the box.
				itemPos = transform.position + Vector3.up;

				for(int i=0;i<dropId.Count;i++){
					// Ids outside DropItemObj, or with no prefab, are logged and skipped.
					if(dropId[i]<0 || dropId[i]>=DropItemObj.Length || DropItemObj[dropId[i]]==null){
						Debug.LogError("宠物一技能箱子的 掉落对象策划没有配够");
						continue;
					}
					for(int j=0;j<dropNum[i];j++){
						dropItem = Instantiate (DropItemObj[dropId[i]])as GameObject;


						dropItem.transform.parent =  BearMainController.s_bearMainController.InitObjParent.transform;

						if (dropId[i] == 0) {
							dropItem.transform.rotation = itemQua;
						}else{
							dropItem.transform.rotation = Quaternion.Euler(0,0,0);
						}
						dropItem.transform.position =   itemPos;
						dropRig = dropItem.GetComponent<Rigidbody>();
						if(dropRig){
							dropRig.useGravity=true;
							dropRig.isKinematic=false;
							// Each spawned item gets the same push of 100 along x, y and z.
							dropRig.AddForce(Vector3.one*100,ForceMode.Force);
						}

						dropRig = null;
						dropItem = null;
					}

					

				}
				// Unsubscribing stops further attacks from reaching this box until the next Init.
				MyActor.atcEvent -= this.UnderAttackByBear;
		}
	

	void Init(){
		// Init stops at the first missing reference, leaving the subscription and the reset below
		// undone.
		if (GameingController.Instance == null) {
			return;
		}
		if (m_bear == null) {
			m_bear = GameingController.Instance.PlayerControllerMemory;
		}
		if (m_bear == null) {

			Debug.LogError("宠物扔出去的箱子读取不到熊的代码");
			return;
		}
		if (m_rigidbody == null) {
			m_rigidbody = GetComponent<Rigidbody> ();
		}
		
		if (m_rigidbody == null) {
			Debug.LogError("宠物扔出去的箱子读取不到rigidbody");
			return;
		}
		if (m_pet == null) {
					
			m_pet = GameingController.Instance.PenguinControllerMemory;
		}
		
		if (m_pet == null) {

			Debug.LogError("宠物人出去的箱子读取不到 PetControl");
			return;
		}
		
		//如果 都取得到
		MyActor.atcEvent += this.UnderAttackByBear;
		
		// The box stays closed, kinematic and without gravity until Throw turns on physics.
		m_animation.CrossFade ("Pet1_BoxClose", 0.1f);
		m_rigidbody.useGravity = false;
		m_rigidbody.isKinematic=true;
		m_effect [0].SetActive (false);
		m_effect [1].SetActive (false);
		isAttacked = false;
		transform.localScale = m_startScale;
		dropNum.Clear();
		dropId.Clear ();

		//随机掉落
		int Id=getId();

		// Exactly one drop entry is kept per throw, with the count configured for that id.
		dropId.Add(Id);
		dropNum.Add(GameData.Data_Pet1Drop[Id].dropNum);

		}

	void Update(){
		if(Input.GetKeyDown(KeyCode.H)){
			// Pressing H rolls a drop id and logs it, which also advances tempIndex for the next
			// real roll.
			Debug.Log(  getId() );
		}
	}

	/// <summary>
	/// Walks tempIndex through Data_Pet1Drop, rolling each entry's probability until one hits, and
	/// returns only then. tempIndex persists, so the next roll starts at the last winner. With 3
	/// entries, a miss at index 2 sets -1, which the increment turns into 0.
	/// </summary>
	private int getId(){
		int id=-1;
		while(true){
			if(MyTools.isBingo(GameData.Data_Pet1Drop[tempIndex].probability)){
				id=tempIndex;
				break;
			}else{
				if(tempIndex>=GameData.Data_Pet1Drop.Count-1){
					tempIndex=-1;
				}
			}
			tempIndex++;
		}

		return	id;
	}
}
