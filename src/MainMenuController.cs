using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Persistent menu state machine that also keeps a history stack of visited states for back
/// navigation.
/// </summary>
public class MainMenuController : PCFsmSimple
{
    public static string GOTO_STATE = MenuInitialState.STATE_NAME;
    public static string MENUS_SCENE = "Menus";

    private static MainMenuController _instance;

    public static bool FirstTimeEnteringSingleRun = true;
    /// <summary>
    /// Shared sorting order counter; popups increase it on show and decrease it on hide so the
    /// newest one draws on top.
    /// </summary>
    public static int FRONT_INDEX = 10;

    private Stack<string> _statesStack = new Stack<string>();
    private int stackPrint = 1;

    public static MainMenuController Instance
    {
        get
        {
            return _instance;
        }
    }

    public void Awake()
    {
        // Force 16:9 aspect ratio in non-16:9 screens
        Screen.SetResolution(1920, 1080, true);

        // Only the first instance survives scene loads; later copies destroy themselves and skip
        // setting up the machine.
        if (_instance == null)
        {
            _instance = this;

            // Avoid destroying object between scenes
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Machine Initialization
        InitializeMachine();
    }

    public void Start()
    {
        // Clears a one-shot flag after the first start.
        if (FirstTimeEnteringSingleRun)
        {
            FirstTimeEnteringSingleRun = false;
        }
    }

    public override void InitializeMachine()
    {
        _paused = false;

        // Add states
        AddState(new MenuInitialState(this));
        AddState(new MenuInstructionsState(this));
        AddState(new MenuIngameState(this));
        AddState(new MenuScoreState(this));
        AddState(new MenuTwistState(this));

        // First state
        SetInitialState(MenuInitialState.STATE_NAME);
    }

    public void RestartMachine()
    {
        // Each state looks up its screen object again, which is needed after the Menus scene
        // reloads.
        foreach (PCStateSimple state in _states.Values)
        {
            ((MenuState)state).LoadState();
        }

        // Note: If the first update hasn't been executed yet, then our StartState will do the first execution of the state for us...
        //       If the first update HAS been executed, then there's two possibilities:
        //          1) The state we're starting in has Updates only when it's the currentState (and therefore it won't be executed)
        //          2) The state we're starting in is runs independent of our PCFsmSimple machine, and we need to execute it manually
        if (_firstUpdate)
        {
            _currentState.OnEnter();
        }
    }

    public void ChangeToMenus(Action pOnSceneLoaded = null)
    {
        ClearStackStates();
        ((MenuState)_currentState).LoadScene(MENUS_SCENE, pOnSceneLoaded);
    }

    public new bool ChangeState(string pNewCurrentState, bool isGoingBack = false)
    {
        // The base call never gets the back flag; the flag only decides whether the state being
        // left is recorded.
        bool result = base.ChangeState(pNewCurrentState, false);

        if (result && !isGoingBack)
        {
            // Only forward moves push the previous state, so stepping back does not add a new
            // entry.
            _statesStack.Push(_previousState.GetStateName());
        }
        return result;
    }

    private string GetBackState()
    {
        if (_statesStack.Count > 0)
        {
            return _statesStack.Pop();
        }
        // An empty stack yields an empty name, which is then passed to ChangeState as the target.
        return string.Empty;
    }

    public void ClearStackStates()
    {
        _statesStack.Clear();
    }

    public void GoToBackState()
    {
        ChangeState(GetBackState(), true);
    }

    public void PrintStack()
    {
        string stateNames = string.Empty;
        string[] stackArray = _statesStack.ToArray();
        for (int i = 0; i < stackArray.Length; i++)
        {
            // The stack array comes out most recent first.
            stateNames = stateNames + stackArray[i] + " -> ";
        }

        Debug.Log(stackPrint.ToString() + " - " + stateNames);
        stackPrint++;
    }
}
