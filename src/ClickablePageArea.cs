/*
 * Turns a rectangle into an invisible, clickable sprite area that reports its metadata string on
 * click and hover and tints itself while hovered. InitArea must run before any hover event, since
 * ShowOverlay uses the renderer that InitArea creates.
 */
using EduUtils.Events;
using EduUtils.Sound;
using System;
using UnityEngine;

public class ClickablePageArea : MonoBehaviour
{
    [SerializeField][ReadOnly] string _metadata;
    public string Metadata { get { return _metadata; } private set { _metadata = value; } }

    public event Action<string> OnAreaClick;
    public event Action<string> OnAreaOver;
    public event Action OnAreaExit;



    private SpriteRenderer _areaRenderer;
    /// <summary>
    /// RGBA tint shown on hover: dark grey at quarter opacity.
    /// </summary>
    private Vector4 _overlayColorVector = new Vector4(0.25f, 0.25f, 0.25f, 0.25f);
    public bool CaptureEvents = true;

    public void Start()
    {
        this.gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnBookAreaClick;
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    public void InitArea(Rect rect, string metadata)
    {
        Metadata = metadata;
        transform.position = rect.center;

        string Layer = "layer5";
        // Sprite.Create's default 100 pixels per unit turns the pixel rect back into world size,
        // so a 2 by 1 rect gives a 200 by 100 pixel sprite that is 2 by 1 units.
        Sprite image = Sprite.Create(Resources.Load<Texture2D>("Draw/rect"), new Rect(0, 0, rect.width * 100, rect.height * 100), new Vector2(0.5f, 0.5f));
        _areaRenderer = this.gameObject.AddComponent<SpriteRenderer>();
        _areaRenderer.sprite = image;
        _areaRenderer.sortingLayerName = Layer;
        // Zero colour hides the area, while its bounds still size the collider below.
        _areaRenderer.color = Vector4.zero;

        BoxCollider2D boxCollider = this.gameObject.AddComponent<BoxCollider2D>();
        boxCollider.size = _areaRenderer.bounds.size;
    }

    private void OnBookAreaClick(GameObject target, MouseEventType type)
    {
        // With CaptureEvents false every event is dropped, including the overlay change.
        if (type == MouseEventType.CLICK && CaptureEvents)
        {
            OnAreaClick?.Invoke(Metadata);
        }

        if (type == MouseEventType.OVER && CaptureEvents)
        {
            OnAreaOver?.Invoke(Metadata);
            ShowOverlay(true);
            return;
        }

        if (type == MouseEventType.EXIT && CaptureEvents)
        {
            OnAreaExit?.Invoke();
            ShowOverlay(false);
            return;
        }
    }

    public void ShowOverlay(bool show)
    {
        _areaRenderer.color = show ? _overlayColorVector : Vector4.zero;
    }
}
