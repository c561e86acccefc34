using UnityEngine;
using System.Collections.Generic;

public abstract class PCFsmSimple : MonoBehaviour
{
    // Actual state
    protected PCStateSimple _currentState;
    public PCStateSimple PreviousState { get { return _previousState; } }
    // Previous state (Just in case)
    protected PCStateSimple _previousState;
    // Dictionary to store and get states
    protected Dictionary<string, PCStateSimple> _states = null;
    // Should we use Start and Update, or FixedUpdate
    [SerializeField]
    protected bool _useUpdate = false;

    /// <summary>
    /// The machine starts paused, and Step does nothing until a subclass unpauses it.
    /// </summary>
    protected bool _paused = true;
    protected bool _firstUpdate = true;

    public abstract void InitializeMachine();

    /// <summary>
    /// Performs updates by realizing if using Update or not. Although basically GameManager
    /// will be the one setting time scale to 0 in order to ensure no other update is being called.F
    /// </summary>
    void FixedUpdate()
    {
        // FixedUpdate drives the machine unless Update was chosen.
        if (!_useUpdate)
        {
            Step();
        }
    }
    void Update()
    {
        // Update also drives the machine when timeScale is 0, since FixedUpdate stops running
        // then; this keeps menus alive while the game is paused.
        if (_useUpdate || Time.timeScale == 0)
        {
            Step();
        }
    }

    /// <summary>
    /// Gets what to do depending on whether is the first update or not. If so, then perform certain
    /// behaviour (enter), else, just execute what should be executed.
    /// </summary>
    protected virtual void Step()
    {
        if (!_paused)
        {
            if (_currentState != null)
            {
                if (_firstUpdate)
                {
                    // The first unpaused step enters the current state; after that, every step
                    // executes it.
                    _currentState.OnEnter();
                    _firstUpdate = false;
                }
                else
                {
                    _currentState.OnExecute();
                }
            }
        }
    }

    /// <summary>
    /// Sets the initial state when non has been set so fard
    /// </summary>
    /// <param name="pNewState"></param>
    public void AddState(PCStateSimple pNewState)
    {
        // The first state added becomes the current one.
        if (_states == null)
        {
            _states = new Dictionary<string, PCStateSimple>();
            _currentState = pNewState;
        }

        // Dictionary.Add throws when the name is a duplicate, so every state needs a unique name.
        _states.Add(pNewState.GetStateName(), pNewState);
    }

    /// <summary>
    /// Get the different state types for the AI
    /// </summary>
    /// <param name="pName">name of the state in the dictionary</param>
    /// <returns></returns>
    public PCStateSimple GetStateByName(string pName)
    {
        // This throws KeyNotFoundException for an unknown name.
        return _states[pName];
    }

    public void SetInitialState(PCStateSimple pInitialState)
    {
        _currentState = pInitialState;
    }

    /// <summary>
    /// Sets the initial state when non has been set so fard
    /// </summary>
    /// <param name="pNewState"></param>
    public void SetInitialState(string pInitialState)
    {
        // An unknown name leaves the current state null, which is logged, and Step then does
        // nothing.
        _states.TryGetValue(pInitialState, out _currentState);

        if (_currentState == null)
        {
            Debug.LogError("The state does not exists");
        }
    }

    /// <summary>
    /// Change the state. Lets all the object 
    /// realize that a new state has come into play.
    /// </summary>
    /// <param name="pNewState"></param>
    public virtual bool ChangeState(string pNewCurrentState, bool isGoingBack = false)
    {
        // A transition to the state that is already current does nothing and returns false; an
        // unknown name is logged.
        if (_states != null && (!_states.ContainsKey(pNewCurrentState) || _states[pNewCurrentState] != _currentState))
        {
            if (_states.ContainsKey(pNewCurrentState))
            {
                // Sets the previous state, changes current
                _currentState.OnExit();
                _previousState = _currentState;
                _currentState = _states[pNewCurrentState];

                _currentState.OnEnter();
                return true;
            }
            else
            {
                Debug.LogError("Cannot make transition. State: " + pNewCurrentState + " does not exist.");
            }
        }

        return false;
    }

}
