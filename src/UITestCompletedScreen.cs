/*
 * Between-questions screen. Show sets the button sprite by type, shrinks the continue button to
 * zero, and runs a coroutine that grows it back over 0.25 seconds while events stay locked. Once
 * unlocked, Update treats a left click as continue, which raises OnContinueClick and hides the
 * screen.
 */
using DG.Tweening;
using EduUtils.Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITestCompletedScreen : UIAbstractScreen
{
    public Sprite roButtonSprite;
    public Sprite mateButtonSprite;

    public Image buttonImage;
    public Button continueButton;

    public event UnityEngine.Events.UnityAction OnContinueClick;

    private bool _lockEvents;
    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        buttonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateButtonSprite : roButtonSprite;

        base.Show();
        ResetPanel();

        StartCoroutine(ShowCoroutine());
    }

    IEnumerator ShowCoroutine()
    {
        continueButton.interactable = false;
        _lockEvents = true;
        // Clears runtime listeners, and this class adds none, so its own continue path is Update
        // rather than onClick.
        continueButton.onClick.RemoveAllListeners();
        yield return continueButton.transform.DOScale(1, 0.25f).From(0).SetEase(Ease.OutBack).WaitForCompletion();
        continueButton.interactable = true;
        _lockEvents = false;
    }

    void ResetPanel()
    {
        continueButton.transform.localScale = Vector3.zero;
    }

    void Continue()
    {
        OnContinueClick?.Invoke();
        Hide();
    }

    private void Update()
    {
        if (IsHidden) return;
        if (_lockEvents) return;

        // Any left click with world y at or below 4 continues. _lockEvents stops a trigger
        // until Show has scaled the button up.
        if (EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition).y <= 4f)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Locked before Continue so this click is handled only once.
                _lockEvents = true;
                Continue();
            }
        }
    }
}
