/*
 * Title state: on entry it writes the guest name label and attaches handlers, so the advance
 * button opens the instructions state and the quit button or Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuInitialState : MenuState
{
    public const string STATE_NAME = "MenuInitialState";

    public MenuInitialState(MainMenuController pController)
        : base(pController)
    { }

    public override string GetStateName()
    {
        return STATE_NAME;
    }

    public override void LoadState()
    {
        _screen = GameObject.FindObjectOfType<MenuInitialScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitButtonPressed();
        }
        base.OnExecute();
    }

    public override void OnEnter()
    {
        SetupGuestName();

        ((MenuInitialScreen)_screen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);
        ((MenuInitialScreen)_screen).QuitGameButton.onClick.AddListener(OnExitButtonPressed);

        // Focus is requested again on every entry, after the handlers are attached.
        _screen.SelectInitialButton();

        base.OnEnter();
    }

    /// <summary>
    /// Listeners added in OnEnter are removed here so that re-entering the state does not attach a
    /// second copy of each handler.
    /// </summary>
    public override void OnExit()
    {
        ((MenuInitialScreen)_screen).PressToAdvanceButton.onClick.RemoveAllListeners();
        ((MenuInitialScreen)_screen).QuitGameButton.onClick.RemoveAllListeners();

        base.OnExit();
    }

    private void OnPressAnyButtonPressed()
    {
        ChangeState(MenuInstructionsState.STATE_NAME);
    }

    private void ExitGame()
    {
        Application.Quit();
        // Application.Quit is ignored in the Unity Editor, so there this log is the visible sign
        // that quitting was reached.
        Debug.Log("Exit Game!!");
    }

    private void OnExitButtonPressed()
    {
        ExitGame();
    }

    private void SetupGuestName()
    {
        ((MenuInitialScreen)_screen).GuestNameText.text = GetGuestName();
    }

    private string GetGuestName()
    {
        return "and: " + PersistanceController.GetGuestName();
    }
}
