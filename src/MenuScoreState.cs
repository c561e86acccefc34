/*
 * Results state: on entry it shows the guest name and the score percentage from ScoreManager and
 * attaches the advance button, which moves to the twist state; on exit the button's listeners are
 * removed.
 */
using UnityEngine;

public class MenuScoreState : MenuState
{
    public const string STATE_NAME = "MenuScoreState";

    public MenuScoreState(MainMenuController pController)
        : base(pController)
    { }

    public override string GetStateName()
    {
        return STATE_NAME;
    }

    public override void LoadState()
    {
        _screen = GameObject.FindObjectOfType<MenuScoreScreen>();
        _screen.SelectInitialButton();
    }

    public override void OnExecute()
    {
        base.OnExecute();
    }

    /// <summary>
    /// The percentage is read once per entry, so the label shows the value at the moment this state
    /// begins; for example 75 becomes "75%".
    /// </summary>
    public override void OnEnter()
    {
        ((MenuScoreScreen)_screen).PressToAdvanceButton.onClick.AddListener(OnPressAnyButtonPressed);
        ((MenuScoreScreen)_screen).GuestNameText.text = "Blame goes to: " + PersistanceController.GetGuestName();
        ((MenuScoreScreen)_screen).ScorePercentText.text = ScoreManager.Instance.GetScorePercent().ToString() + "%";
        base.OnEnter();
    }

    public override void OnExit()
    {
        ((MenuScoreScreen)_screen).PressToAdvanceButton.onClick.RemoveAllListeners();

        base.OnExit();
    }

    private void OnPressAnyButtonPressed()
    {
        ChangeState(MenuTwistState.STATE_NAME);
    }
}
