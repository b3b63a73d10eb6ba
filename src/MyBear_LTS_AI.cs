/*
 * Drives a computer-controlled MyBear as a state machine. The owner calls Update each frame, which
 * counts down a shared timer and runs the branch for the current AI_TYPE, setting moveX and
 * direction and pressing jump or attack on the bear. Changes go through setAI_STATE, whose entry
 * actions fire once per change. Multi-frame tasks, such as fetching and throwing a box or climbing
 * to the upper floor, keep their progress in step, waitTime and waitCount. Timed sequences run as
 * coroutines on LTS_AllControl.instance, since this class has no MonoBehaviour base, and
 * aiCoroutine holds the latest one.
 */
using UnityEngine;
using System.Collections;

public class MyBear_LTS_AI {

	/// <summary>
	/// 超时
	/// </summary>
	private float time;

	/// <summary>
	/// 超时的最大值
	/// </summary>
	private float timeMax;

	private MyBear bear;

	/// <summary>
	/// 是否在弹跳块上
	/// </summary>
	private bool isJump2Layer;

	/// <summary>
	/// 二楼 中心点
	/// </summary>
	private Vector3 v3_jump2Layer;

	private LTS_Tong tager_Tong;

	private AI_TYPE ai_Type = AI_TYPE.type_idel;

	/// <summary>
	/// Progress within a multi-frame task. Each updata_ method uses its own numbering, and callers
	/// reset it to 0 before switching into that task.
	/// </summary>
	private int step;

	private float waitTime;

	private int waitCount;

	private Ray ray = new Ray ();

	private RaycastHit[] hit;

	private Coroutine aiCoroutine;

	/// <summary>
	/// These coroutines can only be stopped through LTS_AllControl.instance. Clearing the handle
	/// makes a repeated call do nothing.
	/// </summary>
	private void stopOwnCoroutine(){
		if(aiCoroutine != null){
			LTS_AllControl.instance.StopCoroutine (aiCoroutine);
			aiCoroutine = null;
		}
	}

	/// <summary>
	/// A new AI starts in type_startWait with waitTime 0, so updata_startWait holds it for about 4
	/// seconds before the first random choice.
	/// </summary>
	public MyBear_LTS_AI(MyBear bear){
		this.bear = bear;
		ai_Type = AI_TYPE.type_startWait;
		waitTime = 0;
	}

	/// <summary>
	/// 有人物攻击当前熊。。
	/// </summary>
	public void UnderAttack(){
		// This stops only the coroutine this AI started on the shared LTS_AllControl instance.
		stopOwnCoroutine ();
		resetBearState ();
	}

	public void Update(){
		// time falls on every call whatever the state. Branches that act on it reload it to 1,
		// giving about one decision per second.
		time -= Time.deltaTime;
		switch (ai_Type) {
		case AI_TYPE.type_idel:
			if(time <= 0){
				time = 1;
				// A bear already holding a box goes straight to throwing it. Otherwise
				// Random.Range(0, 100000) % 100 gives 0 to 99 evenly: values below 30 start a walk
				// left, and the other 70 pick a box to raise.
				if(bear.state == MyBear.ActionState.RaiseIdle){
					waitTime = 0;
					step = 0;
					setAI_STATE(AI_TYPE.type_PushTong);
				}else{
					int randomNum = UnityEngine.Random.Range(0, 100000) % 100;
					if(randomNum<30){
						setAI_STATE(AI_TYPE.type_left);
					}else if(randomNum<60){
						setAI_RaiseTong();
					}else{
						setAI_RaiseTong();
					}
				}

			}
			break;
		case AI_TYPE.type_left:
			// Holds moveX at -1 every frame. When time runs out it stops and hands over to
			// type_right, which returns to idle a second later, so a walk goes left and then
			// right.
			bear.moveX = -1;
			if(time <= 0){
				time = 1;
				bear.moveX = 0;
				setAI_STATE(AI_TYPE.type_right);
			}

			// On two-floor maps, each walking frame has a 10 in 100 chance to drop the walk and
			// head for the jump point.
			if(isJump2Layer){
				if(UnityEngine.Random.Range(0, 100000) % 100<10){
					setAI_JumpTo2Layer();
				}
			}
			break;
		case AI_TYPE.type_right:
			bear.moveX = 1;
			if(time <= 0){
				time = 1;
				bear.moveX = 0;
				setAI_STATE(AI_TYPE.type_idel);
			}
			if(isJump2Layer){
				if(UnityEngine.Random.Range(0, 100000) % 100<10){
					setAI_JumpTo2Layer();
				}
			}
			break;
		case AI_TYPE.type_jump:
			// Acts only once the timer has run out and the controller reports ground. Values 0 to
			// 49 go idle; a is always below 100, so every value from 50 up attacks.
			if(time <= 0 && bear.m_controller.isGrounded){
				//跳起后等1秒再动作。。防止连跳
				int a = UnityEngine.Random.Range(0, 100000) % 100;
				if(a<50){
					setAI_STATE(AI_TYPE.type_idel);
				}else if(a<100){
					setAI_STATE(AI_TYPE.type_attack);
				}
				time = 1;
			}
			break;
		case AI_TYPE.type_jump2:
			break;
		case AI_TYPE.type_attack:
			// Waits for both the timer and the bear's animation to finish, then ends the attack
			// and idles with a fresh one-second timer.
			if(time <= 0 && !bear.m_animation.isPlaying){
				bear.AttackEnd();
				setAI_STATE(AI_TYPE.type_idel);
				time = 1;
			}
			break;
		case AI_TYPE.type_MoveToRaiseTong:
			updata_MoveToTong();
			break;
		case AI_TYPE.type_PushTong:
			updata_PushTong();
			break;
		case AI_TYPE.type_MoveTo2Layer:
			updata_MoveTo2Layer();
			break;
		case AI_TYPE.type_startWait:
		updata_startWait();
			break;
		default:
			break;
		}
	}

	public void setAI_STATE(AI_TYPE type){
		// Re-entering the current state does nothing, so entry actions such as the jump presses or
		// bear.Attack fire only on a real change. Callers that need a fresh timer or step set it
		// themselves.
		if(ai_Type ==type){
			return;
		}
		ai_Type = type;
		switch (ai_Type) {
		case AI_TYPE.type_idel:
			
			break;
		case AI_TYPE.type_idel_avoidDiCi:
			
			break;
		case AI_TYPE.type_left:
			
			break;
		case AI_TYPE.type_right:
			
			break;
		case AI_TYPE.type_jump:
			bear.JumpButtonDown();
			bear.JumpButtonUp();
			break;
		case AI_TYPE.type_jump2:
			// type_jump2 is carried out entirely by setDo_jump2; Update's branch for it is empty.
			aiCoroutine = LTS_AllControl.instance.StartCoroutine(setDo_jump2());
			break;
		case AI_TYPE.type_attack:
			bear.Attack();
			break;
		case AI_TYPE.type_MoveToRaiseTong:

			break;
		case AI_TYPE.type_PushTong:
			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 移动到 地刺，水 时候需要。。。
	/// </summary>
	/// <param name="x">X.</param>
	public void setAI_MoveToDiCi_empty(float x){

		// Does nothing while the bear's HuDun skill check is true. Otherwise, half the time it
		// just walks (left or right, a quarter each), and the other half it cancels its task and
		// walks to x.
		if(bear.isAI_Skill_HuDun()){
			return;
		}

		if(UnityEngine.Random.Range(0, 100000) % 100<50){
			if(UnityEngine.Random.Range(0, 100000) % 100<50){
				setAI_STATE(AI_TYPE.type_left);
			}else{
				setAI_STATE(AI_TYPE.type_right);
			}
			return;

		}
		// Order matters here. resetBearState sets idle first, and then type_idel_avoidDiCi takes
		// over. Update has no branch for that state, so only the coroutine steers the bear until
		// it sets idle itself.
		stopOwnCoroutine ();
		resetBearState ();
		setAI_STATE (AI_TYPE.type_idel_avoidDiCi);
		aiCoroutine = LTS_AllControl.instance.StartCoroutine (setDo_moveTo (x));
	}

	/// <summary>
	/// 场中随机找一个箱子然后走过去举起来
	/// </summary>
	private void setAI_RaiseTong(){
		// A bear already holding a box causes no change, so the current state and step stay as
		// they are.
		if(bear.state == MyBear.ActionState.Raise || bear.state == MyBear.ActionState.RaiseIdle){
			Debug.Log ("已经为举箱子状态");
			return;
		}
		// The box manager is chosen by whether this bear is of player type. When no box comes
		// back, the AI falls to idle. step and waitTime are cleared afterwards, ready for the
		// first updata_MoveToTong frame.
		LTS_TongManager manager=LTS_AllControl.instance.getTongM (bear.PLAYER_TYPE == MyBear.PlayerType.TYPE_Player);
		tager_Tong = manager.getRandomTong (bear);
		if(tager_Tong){
			Debug.Log ("找到场中的箱子-------------");
			setAI_STATE(AI_TYPE.type_MoveToRaiseTong);
		
		}else{
			Debug.Log ("没有找到场中的箱子--变为待机-----------");
			setAI_STATE(AI_TYPE.type_idel);
		}
		step = 0;
		waitTime = 0;
	}

	/// <summary>
	/// 设置当前场景是否为2层
	/// </summary>
	/// <param name="isJumpTo2Layer">If set to <c>true</c> is jump to2 layer.</param>
	public void setIs_JumpTo2Layer(bool isJumpTo2Layer){
		isJump2Layer = isJumpTo2Layer;
	}

	/// <summary>
	/// 设置当前需要跳 上2层地图
	/// </summary>
	public void setAI_JumpTo2Layer(){
		// The target position is read once here; later moves of lts_isJump are not followed during
		// this climb.
		v3_jump2Layer = LTS_AllControl.instance.lts_isJump.transform.position;
		step = 0;
		setAI_STATE(AI_TYPE.type_MoveTo2Layer);
	}

	/// <summary>
	/// 重置动作。、
	/// </summary>
	private void resetBearState(){
		// Stops walking and any attack, then idles. It runs after hits and before a new move
		// coroutine starts.
		bear.moveX = 0;
		bear.AttackEnd ();
		setAI_STATE (AI_TYPE.type_idel);
	}

	/// <summary>
	/// 移动到你身边。x 坐标上
	/// </summary>
	/// <returns>The do move to.</returns>
	private IEnumerator setDo_moveTo(float x){
		// Direction is fixed once from which side of x the bear is on; when the bear's x equals x,
		// it heads right.
		if(bear.transform.position.x>x){
			bear.setDir(-1);
			bear.moveX = -1;
		}else{
			bear.setDir(1);
			bear.moveX = 1;
		}
		bool isMove = true;
		while(isMove){
			// The loop ends on reaching or passing x. Speed below 0.1 in the walking direction
			// counts as blocked, so the bear jumps on every grounded frame while it stays blocked.
			if(bear.dir == -1 && bear.transform.position.x<=x){
				isMove = false;
			}else if(bear.dir == 1 && bear.transform.position.x>=x){
				isMove = false;
			}
			if(bear.dir == -1 && bear.m_controller.velocity.x > -0.1f || bear.dir == 1 && bear.m_controller.velocity.x < 0.1f){
				if(bear.m_controller.isGrounded){
					bear.JumpButtonDown(); bear.JumpButtonUp();
				}
			}
			yield return null;
		}
		bear.moveX = 0;
		// After stopping, the bear stands at x for 2.5 seconds before the AI goes idle.
		yield return new WaitForSeconds(2.5f);
		setAI_STATE(AI_TYPE.type_idel);
	}

	private IEnumerator setDo_jump2(){
		// Two jump presses 0.5 s apart, then a 0.1 s wait. The loop continues only while the bear
		// is airborne and rising, so it ends as soon as the bear lands or stops rising, and the AI
		// then idles with a one-second timer.
		bear.JumpButtonDown();
		bear.JumpButtonUp();
		//空中静止 0.5 秒跳起
		yield return new WaitForSeconds(0.5f);
		bear.JumpButtonDown();
		bear.JumpButtonUp();
		yield return new WaitForSeconds(0.1f);
		//等待 着地一楼 才能又做动作。。
		while(!bear.m_controller.isGrounded && bear.m_velocity.y>0)
		{
			yield return null;
		}
		setAI_STATE(AI_TYPE.type_idel);
		time = 1;
	}
	private IEnumerator setDo_jump2Layer(){
		// Same double jump, then from 0.3 s after the second press the bear drives right. Once it
		// lands or stops rising, it picks a box for values below 50 and otherwise idles.
		bear.JumpButtonDown();
		bear.JumpButtonUp();
		yield return new WaitForSeconds(0.5f);
		bear.JumpButtonDown();
		bear.JumpButtonUp();
		yield return new WaitForSeconds(0.3f);
		bear.setDir(1);
		bear.moveX = 1;
		while(!bear.m_controller.isGrounded && bear.m_velocity.y>0)
		{
			yield return null;
		}
		if(UnityEngine.Random.Range(0, 100000) % 100<50){
			setAI_RaiseTong();
		}else{
			setAI_STATE(AI_TYPE.type_idel);
			time = 1;
		}
		yield return null;
	}

	/// <summary>
	/// 随机到大箱子 后，移动到箱子的位置，然后 攻击
	/// </summary>
	private void updata_MoveToTong(){
		// Step 0 points the bear at the box once; no direction is set when both x positions are
		// equal. Step 1 waits until the running bear's speed in its direction drops below 0.1,
		// meaning it has stalled, and then attacks.
		switch (step) {
		case 0:
			//移动到随机箱子的位置
			if(tager_Tong.transform.position.x>bear.transform.position.x){
				bear.setDir(1);
				bear.moveX = 1;
			}else if(tager_Tong.transform.position.x<bear.transform.position.x){
				bear.setDir(-1);
				bear.moveX = -1;
			}
			step = 1;
			break;
		case 1:
			//抵达目标点
			if(bear.state == MyBear.ActionState.Run){
				if(bear.dir == 1){
					if(bear.m_controller.velocity.x<0.1f){
						step = 2;
					}
				}else if(bear.dir == -1){
					if(bear.m_controller.velocity.x>-0.1f){
						step = 2;
					}
				}
			}

			break;
		case 2:
			//开始攻击
			bear.Attack();
			step = 3;
			waitCount = 0;
			break;
		case 3:
			//攻击完成并且没有触发举起的话。、、变为空闲
			waitCount++;
			// waitCount counts Update calls, not seconds. After 6 calls the attack ends: if the
			// hit left the bear holding the box, updata_PushTong takes over with step and waitTime
			// cleared; otherwise the task goes to step 4000.
			if(waitCount >5){
				bear.AttackEnd();
				if(bear.state == MyBear.ActionState.RaiseIdle || bear.state == MyBear.ActionState.Raise){
					waitTime = 0;
					step = 0;
					setAI_STATE(AI_TYPE.type_PushTong);
				}else{
					step = 4000;
				}
			}
			break;
		case 4:
			//当有箱子的时候这个步骤停止寻路和攻击
			break;
		case 4000:
			// The bear turns round and walks away. Step 4001 keeps that up for just over a second,
			// clearing attacks, then returns to step 0 to approach the same box again.
			bear.setDir(-bear.dir);
			step = 4001;
			waitTime = 0;
			bear.moveX = 1*bear.dir;
			bear.AttackEnd();
			break;
		case 4001:
			waitTime+=Time.deltaTime;
			bear.AttackEnd();
			if(waitTime>1){
				step = 0;
				bear.moveX = 0;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 举起箱子后 向左推进并投出箱子
	/// </summary>
	private void updata_PushTong(){
		// Step 0 starts a walk left while holding the box. Step 1 gives it 0.5 s to get moving
		// before any check.
		switch (step) {
		case 0:
			waitTime = 0;
			step = 1;
			bear.setDir(-1);
			bear.moveX = -1;
			break;
		case 1:
			//解决 中途 箱子被人抢走 没有判断的问题
			if(bear.state != MyBear.ActionState.RaiseIdle && bear.state != MyBear.ActionState.Raise){
				setAI_STATE(AI_TYPE.type_idel);
				break;
			}
			waitTime+=Time.deltaTime;
			if(waitTime>0.5f){
				if(bear.state == MyBear.ActionState.RaiseIdle){
					// After that 0.5 s, a leftward speed above -0.1 means the bear has stopped. It
					// then halts and moves to step 2 with waitTime 0.
					if(bear.m_controller.velocity.x>-0.1f){
						bear.moveX = 0;
						step = 2;
						waitTime = 0;
					}
					//射线检测。地刺这个是避开 地刺3 的。。
					ray.origin = bear.transform.position+Vector3.up*2+Vector3.left*2;
					ray.direction = Vector3.left;
					hit = Physics.RaycastAll (ray, 5);
					for (int i = 0; i < hit.Length; i++) {
						if(hit[i].transform.tag == "Lts_daoju"){
							if(UnityEngine.Random.Range(0, 100000) % 100<50){
								bear.JumpButtonDown();
								bear.JumpButtonUp();
							}
							step = 3;
							break;
						}
					}
					Debug.DrawLine(ray.origin, ray.origin+Vector3.left*5);
				}else{
					setAI_STATE(AI_TYPE.type_idel);
				}
			}
			break;
		case 2:
			// Step 2 casts the same ray while stopped. With no hit, it jumps at once, since
			// waitTime arrives at 0, and then every 2 seconds; a hit sends it to the throw.
			bool isOverWater = false;

			ray.origin = bear.transform.position+Vector3.up*2+Vector3.left*2;

			ray.direction = Vector3.left;
			hit = Physics.RaycastAll (ray, 5);
			for (int i = 0; i < hit.Length; i++) {
				if(hit[i].transform.tag == "Lts_daoju"){
					step = 3;
					isOverWater = true;
					break;
				}
			}
			Debug.DrawLine(ray.origin, ray.origin+Vector3.left*5);
			//判断没有碰撞到地刺的时候相应
			if(!isOverWater){
				waitTime-=Time.deltaTime;
				if(waitTime <=0){
					waitTime = 2;
					bear.JumpButtonDown();
					bear.JumpButtonUp();
				}
			}
			break;
		case 3:
			//攻击并投出箱子
			bear.Attack();
			// waitCount restarts here. Step 4 counts six Update calls before ending the attack and
			// going idle.
			waitCount = 0;
			bear.moveX = 0;
			step = 4;
			break;
		case 4:
			//攻击完成后
			waitCount++;
			if(waitCount >5){
				bear.AttackEnd();
				setAI_STATE(AI_TYPE.type_idel);
			}
			break;
		case 5:
			bear.Attack();
			waitCount = 0;
			bear.moveX = 0;
			break;
		case 5000:
			//投出完成
			waitCount++;
			if(waitCount >5){
				bear.AttackEnd();
				setAI_STATE(AI_TYPE.type_idel);
			}
			break;
		case 6:
			//以后到达右侧
			setAI_STATE(AI_TYPE.type_right);
			break;
		case 7:
			//跳起
			setAI_STATE(AI_TYPE.type_jump);
			break;
		}
	}
	/// <summary>
	/// 移动到box2挑战门位置
	/// </summary>
	private void updata_MoveTo2Layer(){
		switch (step) {
		case 0:
			//移动到 箱子弹跳块中间
			if(bear.transform.position.x>v3_jump2Layer.x+0.1f){
				bear.setDir(-1);
				bear.moveX = -1;
				step = 1;
			}else if(bear.transform.position.x<v3_jump2Layer.x-0.1f){
				bear.setDir(1);
				bear.moveX = 1;
				step = 1;
			}else{
				step = 2;
			}
			break;
		case 1:
			//抵达目标点
			if(bear.dir == -1){
				if(bear.transform.position.x<=v3_jump2Layer.x){
					step = 2;
				}
			}
			if(bear.dir == 1){
				if(bear.transform.position.x>=v3_jump2Layer.x){
					step = 2;
				}
			}
			// Once the jump point is reached, the bear stops and faces right.
			if(step ==2){
				bear.moveX = 0;
				bear.setDir(1);
			}
			break;
		case 2:
			//落地后开始 跳起
			if(bear.m_controller.isGrounded){
				// Started once, on the first grounded frame. Step 3 has no case, so this method
				// does nothing while setDo_jump2Layer runs and later changes the state.
				aiCoroutine = LTS_AllControl.instance.StartCoroutine(setDo_jump2Layer());
				step = 3;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 开始等待：
	/// </summary>
	private void updata_startWait(){
		waitTime+=Time.deltaTime;
		// waitTime grows from the constructor's 0. Past 4 seconds, values 0 to 29 pick a box, 30
		// to 59 walk left, and 60 to 99 idle.
		if(waitTime >4){
			int a = UnityEngine.Random.Range(0, 100000) % 100;
			if(a<30){
				setAI_RaiseTong();
			}else if(a<60){
				setAI_STATE(AI_TYPE.type_left);
			}else{
				setAI_STATE(AI_TYPE.type_idel);
			}
		}
	}
}
