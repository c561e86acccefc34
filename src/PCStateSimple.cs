using UnityEngine;

/// <summary>
/// 
/// State. Generic state for an state machine. This state will be independent and will not be
/// using lifetimes to switch states, it will just switch them when asked to switch. However, this
/// states will be the same as the ones in PCState, thus making translation between both of them
/// an easier task (And also reusing code)
/// 
/// </summary>

public class PCStateSimple
{
    // State controller. Mainly to switch states.
    protected PCFsmSimple _parentMachine;

    /// <summary>
    /// Initializes a new instance of the <see cref="PCStateSimple"/> class.
    /// </summary>
    /// <param name="pParentMachine">Parent machine.</param>
    public PCStateSimple(PCFsmSimple pParentMachine)
    {
        // The machine is kept so states can request transitions and run coroutines through it.
        _parentMachine = pParentMachine;
    }

    /// <summary>
    /// Entrance method of the state, meaning, the behaviour to keep this instance alive.
    /// </summary>
    public virtual void OnEnter()
    {
    }

    /// <summary>
    /// Execution method of the state, meaning, the behaviour the char will carry while
    /// the state is still alive.
    /// </summary>
    public virtual void OnExecute()
    {
    }

    /// <summary>
    /// Exit method of the state, what happens righ before killing the state.
    /// </summary>
    public virtual void OnExit()
    {
    }

    /// <summary>
    /// By default the name is the type's ToString, which is the class name. Subclasses override it
    /// with a constant so the lookup keys stay stable.
    /// </summary>
    public virtual string GetStateName()
    {
        return this.ToString();
    }
}
