/*
 * Menu screen for the results view, exposing the advance button, the score percentage label and
 * the guest name label that MenuScoreState fills on entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScoreScreen : BaseMenuScreen
{
    [SerializeField]
    private Button _pressToAdvanceButton;
    [SerializeField]
    private Text _scorePercentText;
    [SerializeField]
    private Text _guestNameText;

    public Button PressToAdvanceButton
    {
        get
        {
            return _pressToAdvanceButton;
        }
    }

    public Text ScorePercentText
    {
        get
        {
            return _scorePercentText;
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
