using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base State Manager for State Pattern
/// </summary>
public abstract class BaseStateManager : MonoBehaviour
{

	protected BaseState currentState;
	protected BaseState previousState;
	protected Dictionary<string, BaseState> stateCollection;
	
	//*used to keep track of a suspended state
	private BaseState suspendedState;
	
	
	private float totalTimeInState;
	public float TotalTimeInState
	{
		get { return totalTimeInState; }
	}
	
	string strCurrentState;
	private bool _IsCurrentStatePaused;

	public bool IsCurrentStatePaused
	{
		get
		{
			return _IsCurrentStatePaused;
		}
		set
		{
			_IsCurrentStatePaused = value;
		}
	}
	
	public BaseState CurrentState
	{
		get
		{
			return currentState;
		}
	}
	protected virtual void Start()
	{
	}

	/// <summary>
	/// Initializes all the states, adding them to the state manager and setting the reference
	/// to this state manager for each state
	/// </summary>
	/// <param name="_inStates"></param>
	protected void SetStates( BaseState[] _inStates )
	{
		SetStates( new List<BaseState>( _inStates ) );
	}

	protected void SetStates(List<BaseState> _inStates)
	{
		stateCollection = new Dictionary<string, BaseState>();

		foreach (BaseState baseState in _inStates)
		{
			NGUITools.SetActive(baseState.gameObject, true);
			string strStateName = baseState.GetType().Name;
			stateCollection.Add(strStateName, baseState);
			baseState.InitializeState();
			baseState.SetStateManager( this );
		}
	}
	
	

	protected virtual void Update()
	{
		UpdateState();
	}
	
	private void UpdateState()
	{
		// The timer runs even while the state is paused, and resets only when ChangeState switches
		// states.
		totalTimeInState += Time.deltaTime;
        if (currentState != null && !_IsCurrentStatePaused)
        {
            
            currentState.UpdateState();
        }
	}
	
	public string GetCurrentStateName()
	{
		return strCurrentState;
	}
	
	public void ChangeState<T>()  where T : BaseState
	{
		ChangeState(typeof(T));
	}

	public void ChangeState(System.Type stateType)
	{
		ChangeState(stateType.Name);
	}

	/// <summary>
	/// Changes to the given state via a string
	/// EX: ChangeState("TitleScreen");
	/// </summary>
	/// <param name="_strNewState"></param>
	public void ChangeState(string _strNewState)
	{
		ChangeState(_strNewState, false);
	}

	/// <summary>
	/// The change is deferred to end of frame, so CurrentState still holds the old state for the
	/// rest of this frame.
	/// </summary>
	public void ChangeState(string _strNewState, bool _forceChanges)
	{
		StartCoroutine(WaitForChangeState(_strNewState, _forceChanges));
	}


	public void SuspendState(System.Type type)
	{
		SuspendState(type.Name);
	}

	public void SuspendState<T>() where T : BaseState
	{
		SuspendState(typeof(T));
	}

	/// <summary>
	/// This function suspends the currently active state and sets the next state to the one passed in as a strings
	/// EX: SuspendState("ActiveState");
	/// </summary>
	public void SuspendState(string typeName)
	{
		BaseState retreivedState;
		
		if (stateCollection.TryGetValue(typeName, out retreivedState))
		{
			if (retreivedState != currentState)
			{
				// Only one suspended state is kept; suspending twice overwrites the first without
				// exiting it.
				suspendedState = currentState;
				suspendedState.Suspended();
				currentState = retreivedState;
				strCurrentState = typeName;
				StartNextState();
			}
		}
		else
			Debug.LogWarning("There was no state named (" + typeName +
					"). Make sure it was added to the collection and named properly");
	}


	public void ResumeState(System.Type type)
	{
		ResumeState(type.Name);
	}

	public void ResumeState<T>() where T : BaseState
	{
		ResumeState(typeof(T));
	}


	/// <summary>
	/// This function resumes the currently suspended state (if any) and starts it.
	/// EX: ResumeState("SuspendedState");
	/// </summary>
	public void ResumeState(string typeName)
	{
		BaseState retreivedState;
		
		if (stateCollection.TryGetValue(typeName, out retreivedState))
		{
			//**clear in case we suspended states one after the other
			//**clear suspended state first
			suspendedState = null;
			
			//*calling exit could cause the suspended state to end
			//*shouldn't be called on the resuming state

			if (retreivedState != currentState)
			{
				if (currentState != null)
				{
					currentState.Exit();
				}
				retreivedState.Resumed();
				currentState = retreivedState;
				strCurrentState = typeName;
			}
		}
		else
			Debug.LogWarning("There was no state named (" + typeName +
					"). Make sure it was added to the collection and named properly");
	}
	
	
	
	private IEnumerator WaitForChangeState(string _strNewState, bool _forceChanges)
	{
		//* wait for next frame to make sure all MonoBehaviours finished and have exited their update loops.
		yield return new WaitForEndOfFrame();
		
		BaseState _foundState;
		
		//** exit a suspended state
		if (suspendedState != null && stateCollection.TryGetValue(suspendedState.GetType().Name, out _foundState))
		{
			_foundState.Exit();
			suspendedState = null;
		}
		
		//** check if state passed exists
		if (stateCollection.TryGetValue(_strNewState, out _foundState))
		{
			//** check if state is the same as the one we currently have so we can not overwrite it.
			if (_forceChanges || _foundState != currentState)
			{
				//** disable current state for the new state to enter.
				if(currentState!=null)
				{
					currentState.Exit();
				}
				
				//** new state to do all calculations
				currentState = _foundState;
				strCurrentState = _strNewState;
				//** start new state
				StartNextState();
				totalTimeInState = 0;
			}
		}
		else
			Debug.LogWarning("There was no state named (" + _strNewState + "). Make sure it was added to the collection and named properly");
	}
	
	
	protected virtual void StartNextState()
	{
		currentState.Enter();
	}
	
}
