/*
 * Menu state that reshuffles one matching rule on every entry and shows the current pairings as
 * sprites. OnEnter saves the new rules through ScoreManager and redraws the images before the base
 * shows the screen; submitting stores the guest name and instructions and returns to the initial
 * menu state.
 */
using UnityEngine;

public class MenuTwistState : MenuState {

	public const string STATE_NAME = "MenuTwistState";

	public MenuTwistState(MainMenuController pController) : base(pController)
	{
	}

	public override string GetStateName()
	{
		return STATE_NAME;
	}

	public override void LoadState()
	{
		// Runs during construction, so a MenuTwistScreen must already be in the scene when this
		// state is created.
		_screen = GameObject.FindObjectOfType<MenuTwistScreen>();
        _screen.SelectInitialButton();
	}

	public override void OnExecute()
	{
		base.OnExecute();
	}

	public override void OnEnter()
	{
        ScoreManager.Instance.RandomizeSingleRuleAndSave();
        UpdateRules();

        ((MenuTwistScreen)_screen).SubmitButton.onClick.AddListener(OnSubmitButtonPressed);
		base.OnEnter();
	}

	public override void OnExit()
	{
        ((MenuTwistScreen)_screen).SubmitButton.onClick.RemoveAllListeners();
        base.OnExit();
	}

    private void OnSubmitButtonPressed() 
    {
        PersistanceController.SaveGuestName(((MenuTwistScreen)_screen).GuestNameInputField.text);
        // Both texts are written through PlayerPrefs before the state change and can be read back
        // with PersistanceController.GetGuestName and GetInstructions.
        PersistanceController.SaveInstructions(((MenuTwistScreen)_screen).InstructionsInputField.text);

        ChangeState(MenuInitialState.STATE_NAME);
    }


    /// <summary>
    /// Each image shows the sprite of its attribute's partner, read at index 2*value+1 of the rule
    /// string: with "001122" value 1 reads index 3, '1', and after a shuffle to "001022" it reads
    /// '0' and shows entry 0. Sprite arrays must follow enum order.
    /// </summary>
    private void UpdateRules()
    {
        ((MenuTwistScreen)_screen).SquareRelatedImage.sprite = ((MenuTwistScreen)_screen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Square)];
        ((MenuTwistScreen)_screen).CircleRelatedImage.sprite = ((MenuTwistScreen)_screen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Circle)];
        ((MenuTwistScreen)_screen).TriangleRelatedImage.sprite = ((MenuTwistScreen)_screen).ShapeImages[(int)ScoreManager.Instance.GetRespectiveShape(DynamicShape.Shape.Triangle)];

        ((MenuTwistScreen)_screen).LinesRelatedImage.sprite = ((MenuTwistScreen)_screen).FillImages[(int)ScoreManager.Instance.GetRespectiveFill(DynamicShape.Fill.Lines)];
        ((MenuTwistScreen)_screen).DotsRelatedImage.sprite = ((MenuTwistScreen)_screen).FillImages[(int)ScoreManager.Instance.GetRespectiveFill(DynamicShape.Fill.Polka)];

        ((MenuTwistScreen)_screen).RedRelatedImage.sprite = ((MenuTwistScreen)_screen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Red)];
        ((MenuTwistScreen)_screen).GreenRelatedImage.sprite = ((MenuTwistScreen)_screen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Green)];
        ((MenuTwistScreen)_screen).BlueRelatedImage.sprite = ((MenuTwistScreen)_screen).ColorImages[(int)ScoreManager.Instance.GetRespectiveColor(DynamicShape.OutlineColor.Blue)];
    }
}
