using UnityEngine;

/// <summary>
/// Base for crate-like traps; the virtual members are empty and left for subclasses.
/// </summary>
public class MyThron : OrganBase {

	/// <summary>
	/// 箱子的状态
	/// </summary>
	public enum BoxState
	{
		None = 0,

		SetPlayer,
		
		/// <summary>
		/// 准备走的状态，在搬箱子
		/// </summary>
		ReadyOption,

		/// <summary>
		/// 推箱子
		/// </summary>
		Push,

		/// <summary>
		/// 举起
		/// </summary>
		Raise,
		/// <summary>
		/// 举起 停止
		/// </summary>
		RaiseIdle,
		/// <summary>
		/// Throw while standing still.
		/// </summary>
		IdleThrow,
		/// <summary>
		/// 移动投掷
		/// </summary>
		RunThrow,
		/// <summary>
		/// 掉落
		/// </summary>
		Drop,
	}

	/// <summary>
	/// The state is kept here, but SetBoxState does nothing in this class, so only a subclass
	/// changes it.
	/// </summary>
	public BoxState curState = BoxState.None;

	/// <summary>
	/// 掉落的力,当掉落时施加给箱子的力
	/// </summary>
	public Vector3 m_dropForce;

	/// <summary>
	/// 移动的速度,当投出箱子时箱子的速度. 当有人物吧箱子压着走时设置箱子的速度
	/// </summary>
	public Vector3 m_velocity = Vector3.zero;

	/// <summary>
	/// 设置箱子的状态
	/// </summary>
	/// <param name="state">State.</param>
	public virtual void SetBoxState(BoxState state) 
	{
		
	}

	/// <summary>
	/// 触发器
	/// </summary>
	/// <param name="other">Other.</param>
	public virtual void OnTriggerEnterBase(Collider other) 
	{
		
	}

	/// <summary>
	/// 死亡
	/// </summary>
	public virtual void Die() 
	{
		
	}
}
