/*
 * A single persistent popup that shows a message with either Yes and No buttons or one Ok button,
 * and runs an optional callback for the button pressed. Each Show method first calls Enter. Enter
 * raises the shared MainMenuController.FRONT_INDEX once, puts the canvas at that sorting order and
 * wipes old callbacks, and only then are the new callbacks stored and the needed buttons shown.
 * Pressing a button calls Hide, which lowers the index again, before the callback runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GenericPopupScreen : MonoBehaviour
{
    /// <summary>
    /// Holds whichever popup ran Awake most recently.
    /// </summary>
    private static GenericPopupScreen _instance;

    [SerializeField]
    private GameObject _container;
    [SerializeField]
    private Image _background;
    [SerializeField]
    private Text _popupMessageText;
    [SerializeField]
    private Button _yesButton;
    [SerializeField]
    private Button _noButton;
    [SerializeField]
    private Button _okButton;

    private Canvas _canvas;

    private Action _onYesButtonPressed;
    private Action _onNoButtonPressed;
    private Action _onOkButtonPressed;

    private bool _visible;

    public static GenericPopupScreen Instance
    {
        get
        {
            return _instance;
        }
    }

    public bool Visible
    {
        get
        {
            return _visible;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        _container.SetActive(false);
        _canvas = gameObject.GetComponent<Canvas>();
        // Starting sorting order, replaced by FRONT_INDEX on each Enter or Hide.
        _canvas.sortingOrder = 1;

        _yesButton.onClick.AddListener(OnYesButtonPressed);
        _noButton.onClick.AddListener(OnNoButtonPressed);
        _okButton.onClick.AddListener(OnOkButtonPressed);

    }

    // Confirm pop-up
    public void ShowYesNoPopUp(string pMessage, bool noButtonAsDefault = true, bool showBackground = true, Action pOnYesButtonPressed = null, Action pOnNoButtonPressed = null)
    {
        Enter();

        _popupMessageText.text = pMessage;

        // These must be stored after Enter, since Enter sets all three callbacks to null.
        _onYesButtonPressed = pOnYesButtonPressed;
        _onNoButtonPressed = pOnNoButtonPressed;

        HideAllButtons();
        // Enter always turns the background on, so this line decides its final state.
        _background.enabled = showBackground;

        _yesButton.gameObject.SetActive(true);
        _noButton.gameObject.SetActive(true);

        if (noButtonAsDefault)
        {
            // The default button receives focus one frame later, through the coroutine below.
            SelectInitialButton(_noButton.gameObject);
        }
        else
        {
            SelectInitialButton(_yesButton.gameObject);
        }
    }

    // Alert pop-up
    public void ShowOkPopUp(string pMessage, bool showBackground = true, Action pOnOkButtonPressed = null)
    {
        Enter();

        _popupMessageText.text = pMessage;

        _onOkButtonPressed = pOnOkButtonPressed;

        HideAllButtons();
        _background.enabled = showBackground;

        // No button is given focus here, unlike the Yes/No popup.
        _okButton.gameObject.SetActive(true);
    }

    private void HideAllButtons()
    {
        _yesButton.gameObject.SetActive(false);
        _noButton.gameObject.SetActive(false);
        _okButton.gameObject.SetActive(false);
    }

    public void Enter()
    {
        // Raised only when the popup was hidden, as Hide lowers it only once.
        if (!_visible)
        {
            MainMenuController.FRONT_INDEX++;
        }
        _visible = true;
        _canvas.sortingOrder = MainMenuController.FRONT_INDEX;
        _background.enabled = true;

        // Empty delegate methods
        _onNoButtonPressed = null;
        _onYesButtonPressed = null;
        _onOkButtonPressed = null;


        _container.SetActive(true);
    }

    public void Hide()
    {
        if (_visible)
        {
            MainMenuController.FRONT_INDEX--;
        }
        _canvas.sortingOrder = MainMenuController.FRONT_INDEX;
        _visible = false;
        _container.SetActive(false);
    }

    public void SelectInitialButton(GameObject pButton)
    {
        StartCoroutine(SelectInitialButtonWithDelay(pButton));
    }

    // Callback called upon button press
    public void OnYesButtonPressed()
    {
        // Hiding before the callback lets the callback open another popup: Enter then sees the
        // popup hidden and raises FRONT_INDEX again, matching the decrement just made.
        Hide();

        if (_onYesButtonPressed != null)
        {
            _onYesButtonPressed();
        }
    }

    public void OnNoButtonPressed()
    {
        Hide();

        if (_onNoButtonPressed != null)
        {
            _onNoButtonPressed();
        }
    }

    public void OnOkButtonPressed()
    {
        Hide();

        if (_onOkButtonPressed != null)
        {
            _onOkButtonPressed();
        }
    }

    private IEnumerator SelectInitialButtonWithDelay(GameObject pButton)
    {
        yield return null;

        // Clearing first makes the next call a real selection change even if this button was
        // already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(pButton);
    }
}
