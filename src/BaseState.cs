using UnityEngine;

/// <summary>
/// Base state for State Pattern
/// </summary>
public abstract class BaseState : MonoBehaviour
{
	
	protected BaseStateManager stateManager;
	
	public BaseStateManager StateManager
	{
		get { return stateManager; }
		set { stateManager = value; }
	}
	public void SetStateManager( BaseStateManager stateManager )
	{
		this.stateManager = stateManager;
		
	}
	
	
	
	/// <summary>
	/// Called when the state manager initializes every state
	/// </summary>
	public virtual void InitializeState() { }
	
	/// <summary>
	/// Called when this state becomes active
	/// </summary>
	public virtual void Enter() { }
	/// <summary>
	/// Called every frame while this state is active
	/// </summary>
	public virtual void UpdateState() { }
	/// <summary>
	/// Called when this state is deactivated
	/// </summary>
	public virtual void Exit() { }
	
	/// <summary>
	/// Called by SuspendState(). Suspending will call Suspended().
	/// </summary>
	public virtual void Suspended() { }
	
	/// <summary>
	/// Called by ResumeState(). Resuming will call Resumed().
	/// </summary>
	public virtual void Resumed() { }
	
}
