/*
 * Base component for a menu screen that shows and hides a content panel, moves UI focus to a
 * chosen button, and blocks input for a short time after showing. ShowScreen activates the panel
 * and then either schedules selection of FirstSelected one frame later or clears the selection. It
 * then starts the delay, and Update lifts it once real time passes its end, after which
 * CheckingInput reports true. Subclasses that override Update must call this base version or input
 * stays blocked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class BaseMenuScreen : MonoBehaviour
{
    [SerializeField]
    private GameObject _contentPanel;
    [SerializeField]
    private Button _backButton;
    [SerializeField]
    private Button _firstSelected;

    protected bool _screenVisible;
    protected bool _checkInput;
    protected bool _validateInputDelay;
    protected float _delayEndTime;

    protected const float DELAY_TIME = 0.2f;

    public Button BackButton
    {
        get
        {
            return _backButton;
        }
    }

    public bool CheckingInput
    {
        get
        {
            return _checkInput;
        }
    }
    public Button FirstSelected
    {
        get
        {
            return _firstSelected;
        }

        set
        {
            _firstSelected = value;
        }
    }

    private void Awake()
    {
        if (_contentPanel != null)
            _contentPanel.SetActive(false);
    }

    public virtual void HideScreen()
    {
        if (_contentPanel != null)
            _contentPanel.SetActive(false);
        _screenVisible = false;
    }

    public virtual void ShowScreen()
    {
        if (_contentPanel != null)
            _contentPanel.SetActive(true);
        _screenVisible = true;

        if (_firstSelected != null)
        {
            SelectInitialButton();
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(null);
        }

        DoInputDelay();
    }

    public void SelectInitialButton()
    {
        StartCoroutine(SelectInitialButtonWithDelay());
    }

    private IEnumerator SelectInitialButtonWithDelay()
    {
        yield return null;

        if (_firstSelected != null)
        {
            // Clearing first makes the next call a real selection change even when this button was
            // already selected.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(_firstSelected.gameObject);
        }
    }
    protected void DoInputDelay(float pDelayTime = DELAY_TIME)
    {
        _checkInput = false;
        // Real time is used, so the delay still runs when Time.timeScale is zero; with the default
        // 0.2 and a call at 5.0 s, input opens on the first Update at or after 5.2 s.
        _delayEndTime = Time.realtimeSinceStartup + pDelayTime;
        _validateInputDelay = true;
    }

    protected virtual void Update()
    {
        if (_validateInputDelay)
        {
            if (Time.realtimeSinceStartup >= _delayEndTime)
            {
                _checkInput = true;
                _validateInputDelay = false;
            }
        }
    }
}
