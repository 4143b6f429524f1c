/*
 * Base for screens that show and hide by toggling their _root object. IsHidden starts true and
 * follows each call. Hide raises OnClose even when the screen was already hidden.
 */
using UnityEngine;

public abstract class UIAbstractScreen : MonoBehaviour
{
    [SerializeField] protected RectTransform _root;
    public bool IsHidden = true;
    public event UnityEngine.Events.UnityAction<UIAbstractScreen> OnClose;
    public event UnityEngine.Events.UnityAction<UIAbstractScreen> OnShown;

    public virtual void Show()
    {
        IsHidden = false;
        _root.gameObject.SetActive(true);
        OnShown?.Invoke(this);
    }

    public virtual void Hide()
    {
        IsHidden = true;
        _root.gameObject.SetActive(false);
        OnClose?.Invoke(this);
    }
}
