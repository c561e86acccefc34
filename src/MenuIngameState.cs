/*
 * State for the play view: on entry it shows the saved instructions and guest name, resets the
 * score and builds a fresh board; on exit it removes the board.
 */
using UnityEngine;

public class MenuIngameState : MenuState
{
    public const string STATE_NAME = "MenuIngameState";

    public MenuIngameState(MainMenuController pController)
        : base(pController)
    { }
    
    public override string GetStateName()
    {
        return STATE_NAME;
    }

    public override void LoadState()
    {
        // The screen found here is cached and cast back to MenuIngameScreen in OnEnter and OnExit,
        // so LoadState must run before either.
        _screen = GameObject.FindObjectOfType<MenuIngameScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        // The T key moves straight to the score state.
        if (Input.GetKeyDown(KeyCode.T))
        {
            ChangeState(MenuScoreState.STATE_NAME);
        }

        base.OnExecute();
    }

    public override void OnEnter()
    {
        SetPreviousPlayerInfo();
        ScoreManager.Instance.ResetScore();
        ((MenuIngameScreen)_screen).BoardGenerator.GenerateBoard();

        base.OnEnter();
    }

    public override void OnExit()
    {
        ((MenuIngameScreen)_screen).BoardGenerator.ClearBoard();
        base.OnExit();
    }

    private void SetPreviousPlayerInfo()
    {
        ((MenuIngameScreen)_screen).InstructionsText.text = PersistanceController.GetInstructions();
        ((MenuIngameScreen)_screen).GuestNameText.text = "by: " + PersistanceController.GetGuestName();
    }
}
