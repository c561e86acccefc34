/*
 * Instructions state: on entry it shows the saved instructions and guest name and attaches the
 * advance button, which moves to the in-game state; on exit the button's listeners are removed.
 */
using UnityEngine;

public class MenuInstructionsState : MenuState
{
    public const string STATE_NAME = "MenuInstructionsState";

    public MenuInstructionsState(MainMenuController pController)
        : base(pController)
    { }

    public override string GetStateName()
    {
        return STATE_NAME;
    }

    public override void LoadState()
    {
        _screen = GameObject.FindObjectOfType<MenuInstructionsScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnEnter()
    {
        // Labels are filled from PersistanceController on every entry, so text saved since the
        // last visit shows up.
        SetPreviousPlayerInfo();
        ((MenuInstructionsScreen)_screen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);

        base.OnEnter();
    }

    /// <summary>
    /// Removing all listeners keeps repeated entries from stacking handlers that would each call
    /// ChangeState.
    /// </summary>
    public override void OnExit()
    {
        ((MenuInstructionsScreen)_screen).PressToAdvanceButton.onClick.RemoveAllListeners();

        base.OnExit();
    }

    private void OnPressAnyButtonPressed()
    {
        ChangeState(MenuIngameState.STATE_NAME);
    }

    private void SetPreviousPlayerInfo()
    {
        ((MenuInstructionsScreen)_screen).InstructionsText.text = PersistanceController.GetInstructions();
        ((MenuInstructionsScreen)_screen).GuestNameText.text = "by: " + PersistanceController.GetGuestName();
    }
}
