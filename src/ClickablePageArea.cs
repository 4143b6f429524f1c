/*
 * Turns a rectangle into an invisible clickable region that carries a metadata string. InitArea
 * centers the object on the rectangle and adds a transparent sprite plus a matching box collider,
 * while Start hooks a MouseEventSystem whose events go through OnBookAreaClick. Clicks, hovers and
 * exits are re-raised as events with the metadata, hovering shows a translucent grey overlay that
 * exiting clears, and CaptureEvents set to false silences all three.
 */
using EduUtils.Events;
using System;
using UnityEngine;

public class ClickablePageArea : MonoBehaviour
{
    public event Action<string> OnAreaClick;
    public event Action<string> OnAreaOver;
    public event Action OnAreaExit;

    [SerializeField, ReadOnly]
    private string _metadata;
    public string Metadata { get => _metadata; private set => _metadata = value; }

    private Vector4 _overlayColorVector = new Vector4(0.25f, 0.25f, 0.25f, 0.25f);
    public bool CaptureEvents = true;

    private SpriteRenderer _areaRenderer;

    public void Start()
    {
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnBookAreaClick;
        // Mouse-move capture must be on for the over and exit events to arrive.
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    public void InitArea(Rect rect, string metadata)
    {
        Metadata = metadata;
        transform.position = rect.center;

        // Light up the area when on mouse over
        string layerName = "layer5";

        // The texture region is the rect size times 100 pixels, so at the default 100 pixels per
        // unit the sprite matches the rect in world units; a 2 by 1 rect reads 200 by 100 pixels.
        Sprite _rectSprite = Sprite.Create(
            Resources.Load<Texture2D>("Draw/rect"),
            new Rect(0, 0, rect.width * 100, rect.height * 100),
            new Vector2(0.5f, 0.5f)
        );

        _areaRenderer = gameObject.AddComponent<SpriteRenderer>();
        _areaRenderer.sprite = _rectSprite;
        _areaRenderer.sortingLayerName = layerName;
        _areaRenderer.color = Vector4.zero; // Start off with transparency.

        // Add a box collider the size of the sprite to enable pointer interaction
        BoxCollider2D _areaCollider = gameObject.AddComponent<BoxCollider2D>();
        // Read after the sprite is assigned, so the collider covers the sprite's area.
        _areaCollider.size = _areaRenderer.bounds.size;
    }

    private void OnBookAreaClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && CaptureEvents)
        {
            OnAreaClick?.Invoke(Metadata);
        }

        // Over and exit also toggle the overlay; a click leaves it as is.
        if (type == MouseEventType.OVER && CaptureEvents)
        {
            OnAreaOver?.Invoke(Metadata);
            ShowOverlay(true);
        }
        else if (type == MouseEventType.EXIT && CaptureEvents)
        {
            OnAreaExit?.Invoke();
            ShowOverlay(false);
        }
    }

    public void ShowOverlay(bool show)
    {
        // The vector converts to a color with 0.25 in each channel; zero is fully transparent.
        _areaRenderer.color = show ? _overlayColorVector : Vector4.zero;
    }
}
