/*
 * Base for main-menu states: entering wires the back button and shows the state's screen, exiting
 * clears the button's listeners and hides it. Subclasses fill _screen in LoadState and move
 * between states through ChangeState on the owning MainMenuController, which also hosts the
 * coroutine behind LoadScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuState : PCStateSimple
{
    protected BaseMenuScreen _screen;
    public static bool audioEnabled = true;

    public MenuState(MainMenuController pController) : base(pController)
    {
        // Virtual call from the constructor: an override runs before any subclass constructor
        // body, so it can rely on the scene but not on subclass setup.
        LoadState();
    }

    public override void OnEnter()
    {
        // adding onClick events on buttons
        if (_screen != null)
        {
            if (_screen.BackButton != null)
            {
                _screen.BackButton.onClick.AddListener(OnBackButtonPressed);
            }

            _screen.ShowScreen();
        }

        base.OnEnter();
    }

    public override void OnExit()
    { 
        // removing onClick events on buttons
        if (_screen != null)
        {
            if (_screen.BackButton != null)
            {
                _screen.BackButton.onClick.RemoveAllListeners();
            }

            _screen.HideScreen();
        }

        base.OnExit();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    virtual protected void OnBackButtonPressed()
    {
        // OVERRIDE AND SET SPECIFIC BEHAVIOUR WHEN THIS HAPPENS
    }
    
    public void LoadScene(string pScene, System.Action onSceneLoaded = null)
    {
        for (int i = 0 ; i != SceneManager.sceneCount; i++)
        {
            // An already loaded scene is reused only when a callback is given; with no callback
            // the scene is loaded again.
            if (SceneManager.GetSceneAt(i).name == pScene && onSceneLoaded != null)
            {
                onSceneLoaded();

                return;
            }
        }

        _parentMachine.StartCoroutine(LoadSceneRoutine(pScene, onSceneLoaded));
    }

    private IEnumerator LoadSceneRoutine(string pScene, System.Action onSceneLoaded = null)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(pScene);

        while (!operation.isDone)
        {
            // Polls once per frame until the load completes, then runs the callback.
            yield return new WaitForEndOfFrame();
        }

        if (onSceneLoaded != null)
        {
            onSceneLoaded();
        }
    }

    virtual public void LoadState()
    {
        // takes care of checking for needed objects and scripts in the scene
    }

    protected void ChangeState(string pNewState, bool pGoingBack = false)
    {
        // since this is the main menu, all states will take place here
        ((MainMenuController)_parentMachine).ChangeState(pNewState, pGoingBack);
    }
}
