/*
 * Confirmation panel for leaving a test. Show uses the RO panel sprite for RO and the MATE sprite
 * for any other type. Confirming raises OnExitConfirm before hiding; cancelling only hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfirmExitScreen : UIAbstractScreen
{
    public Sprite roPanelSprite;
    public Sprite matePanelSprite;
    public Image panelImage;
    public Button confirmExitButton;
    public Button cancelExitButton;

    public event UnityEngine.Events.UnityAction OnExitConfirm;

    private void Start()
    {
        confirmExitButton.onClick.AddListener(DoExit);
        cancelExitButton.onClick.AddListener(DoCancel);
    }

    void DoCancel()
    {
        Hide();
    }

    void DoExit()
    {
        // Listeners run before Hide, so the exit handler starts while this panel is still active.
        OnExitConfirm?.Invoke();
        Hide();
    }
    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        panelImage.sprite = InterfaceDataHelper.type == TestType.RO ? roPanelSprite : matePanelSprite;
        base.Show();
    }
}
