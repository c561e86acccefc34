/*
 * Calls the popup, menu controller and score manager singletons of the running Menus scene
 * directly. It then lets the player run with wait commands so their effects reach the printed
 * screen. The assertions check popup buttons and selection, canvas order, the back-state history,
 * and which instances survive a reload of Menus.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The popup, the menu history and reloading the Menus scene, issue 5, called while Menus plays.
/// </summary>
public class PopupHistoryReloadTests : GameTest
{
    [Fact]
    public void YesNoPopupShowsAboveTheMenusAndHidesBeforeItsCallback()
    {
        Start();
        GenericPopupScreen popup = GenericPopupScreen.Instance;
        bool? visibleInCallback = null;

        popup.ShowYesNoPopUp("Leave the game?", pOnNoButtonPressed: () => visibleInCallback = popup.Visible);
        // The popup reaches the screen only after the player runs, so the screen is read after a
        // short wait.
        string shown = Play("wait 0.1");
        int order = popup.GetComponent<Canvas>().sortingOrder;
        string hidden = Play("click NoButton");
        popup.ShowYesNoPopUp("Sure?", false);

        Assert.Contains("text PopupMessageText: Leave the game?\nbutton YesButton\nbutton NoButton (selected)\n", shown);
        Assert.DoesNotContain("OkButton", shown);
        // The order is one above the FRONT_INDEX of 10 that GameTest sets, so the popup draws over
        // the menus.
        Assert.Equal(11, order);
        // The No callback already sees the popup hidden.
        Assert.False(visibleInCallback);
        Assert.DoesNotContain("PopupMessageText", hidden);
        // With false as the second argument, Yes is selected instead of No.
        Assert.Contains("button YesButton (selected)\nbutton NoButton\n", Play("wait 0.1"));
    }

    [Fact]
    public void OkPopupShowsOkAloneAndShowingOrHidingItAgainLeavesTheIndex()
    {
        Start();
        bool pressed = false;

        GenericPopupScreen.Instance.ShowOkPopUp("Saving", true);
        // The second Ok popup replaces the first message, and its callback is the one the Ok click
        // runs.
        GenericPopupScreen.Instance.ShowOkPopUp("Saved", true, () => pressed = true);
        string shown = Play("wait 0.1");
        Play("click OkButton");
        GenericPopupScreen.Instance.Hide();

        Assert.Contains("text PopupMessageText: Saved\nbutton OkButton\n", shown);
        Assert.DoesNotContain("YesButton", shown);
        Assert.True(pressed);
        Assert.Equal(10, MainMenuController.FRONT_INDEX);
    }

    [Fact]
    public void BackReturnsThroughTheRecordedScreensAndStaysWhenThereIsNone()
    {
        Start();
        MainMenuController controller = MainMenuController.Instance;
        Play("click AdvanceButton", "click InstructionsAdvanceButton");
        // The history lists the most recent earlier screen first: instructions, then initial.
        controller.PrintStack();

        controller.GoToBackState();
        string instructions = Play("wait 0.1");
        controller.GoToBackState();
        // The third back finds the history empty and logs a transition to an empty state name,
        // leaving the screen where it was.
        controller.GoToBackState();
        string initial = Play("wait 0.1");
        Play("click AdvanceButton");
        controller.ClearStackStates();
        controller.PrintStack();

        Assert.Contains("1 - MenuInstructionsState -> MenuInitialState -> \n", Log);
        Assert.Contains("button InstructionsAdvanceButton (selected)", instructions);
        Assert.Contains("Cannot make transition. State:  does not exist.", Log);
        Assert.Contains("button AdvanceButton (selected)", initial);
        Assert.Contains("2 - \n", Log);
    }

    [Fact]
    public void ChangeToMenusWhileLoadedRunsTheCallbackAtOnceAndClearsTheHistory()
    {
        Start();
        Play("click AdvanceButton");
        bool called = false;

        // No wait runs between these calls, so the callback has run and the history is empty at
        // once.
        MainMenuController.Instance.ChangeToMenus(() => called = true);
        MainMenuController.Instance.GoToBackState();

        Assert.True(called);
        Assert.Contains("does not exist", Log);
    }

    [Fact]
    public void ReloadingMenusKeepsTheControllerAndTheGamePlaysOnTheNewScene()
    {
        Start();
        MainMenuController controller = MainMenuController.Instance;
        GenericPopupScreen popup = GenericPopupScreen.Instance;
        ScoreManager score = ScoreManager.Instance;

        controller.ChangeToMenus();
        string reloaded = Play("wait 0.1");
        // The reloaded scene prints no buttons until the machine is restarted and a state is
        // chosen.
        controller.RestartMachine();
        controller.ChangeState(MenuInstructionsState.STATE_NAME);
        string instructions = Play("wait 0.1");
        var board = Pieces(Play("click InstructionsAdvanceButton"));

        Assert.DoesNotContain("button", reloaded);
        Assert.Same(controller, MainMenuController.Instance);
        // The old score manager reference now compares equal to null, while the old popup
        // reference does not, even though a new popup instance replaces it.
        Assert.True(controller != null && popup != null && score == null);
        Assert.NotSame(popup, GenericPopupScreen.Instance);
        Assert.True(ScoreManager.Instance != null);
        Assert.Contains("button InstructionsAdvanceButton (selected)", instructions);
        Assert.Equal(16, board.Count);
        Assert.Contains($"text CorrectMatchesText: {Good(board[0], board[1])}\n", Join(board[0], board[1]));
    }
}
