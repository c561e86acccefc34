/*
 * Menu screen for the instructions view, exposing the advance button and the guest name and
 * instructions labels that MenuInstructionsState fills and wires on entry.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuInstructionsScreen : BaseMenuScreen
{
    [SerializeField]
    private Button _pressToAdvanceButton;
    [SerializeField]
    private Text _guestNameText;
    [SerializeField]
    private Text _instructionsText;

    public Button PressToAdvanceButton
    {
        get
        {
            return _pressToAdvanceButton;
        }
    }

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
}
