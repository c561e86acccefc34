/*
 * Menu screen that exposes the in-game view's guest name label, instructions label and board
 * generator to MenuIngameState, which fills the labels and builds or clears the board.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuIngameScreen : BaseMenuScreen
{
    [SerializeField]
    private Text _guestNameText;
    [SerializeField]
    private Text _instructionsText;
    [SerializeField]
    private BoardGenerator _boardGenerator;

    public Text GuestNameText
    {
        get
        {
            return _guestNameText;
        }
    }

    public Text InstructionsText
    {
        get
        {
            return _instructionsText;
        }
    }

    public BoardGenerator BoardGenerator
    {
        get
        {
            return _boardGenerator;
        }
    }
}
