/*
 * Menu screen for the title view, exposing the advance and quit buttons and the guest name label
 * that MenuInitialState wires up on entry and unwires on exit.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuInitialScreen : BaseMenuScreen
{
    [SerializeField]
    private Button _pressToAdvanceButton;
    [SerializeField]
    private Button _quitGameButton;
    [SerializeField]
    private Text _guestNameText;

    public Button PressToAdvanceButton
    {
        get
        {
            return _pressToAdvanceButton;
        }
    }

    public Button QuitGameButton
    {
        get
        {
            return _quitGameButton;
        }
    }

    public Text GuestNameText
    {
        get
        {
            return _guestNameText;
        }
    }
}
