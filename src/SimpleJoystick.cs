using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. A press inside the area joystickSizeFolder, and dragging on from it, sets
/// JoystickPosition to the pointer's offset from the area's centre over half the area's size
/// (each axis within -1..1); releasing sets it back to zero.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class SimpleJoystick : ExtendedBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// The stick's area; the stick's own RectTransform when not set.
    /// </summary>
    public RectTransform joystickSizeFolder;

    /// <summary>
    /// The stick's position, x and y each within -1..1.
    /// </summary>
    public Vector2 JoystickPosition = Vector2.zero;

    private bool IsHeld = false;

    public void OnPointerDown(PointerEventData EventData)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        // Only a press inside the area takes the stick.
        if (IsInside(EventData.position))
        {
            IsHeld = true;
            JoystickPosition = PositionOf(EventData.position);
        }
    }

    public void OnDrag(PointerEventData EventData)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        // A held stick follows the pointer out of the area too, clamped at its edge.
        if (IsHeld || IsInside(EventData.position))
        {
            IsHeld = true;
            JoystickPosition = PositionOf(EventData.position);
        }
    }

    public void OnPointerUp(PointerEventData EventData)
    {
        Release();
    }

    /// <summary>
    /// A disabled stick lets go, so the player does not keep running.
    /// </summary>
    public void OnDisable()
    {
        Release();
    }

    private void Release()
    {
        IsHeld = false;
        JoystickPosition = Vector2.zero;
    }

    private RectTransform Area
    {
        get
        {
            if (null != joystickSizeFolder)
            {
                return joystickSizeFolder;
            }
            return GetComponent<RectTransform>();
        }
    }

    private bool IsInside(Vector2 ScreenPosition)
    {
        RectTransform Area = this.Area;
        Vector2 Offset = ScreenPosition - (Vector2)Area.position;
        Vector2 HalfSize = Area.sizeDelta * 0.5f;

        return Mathf.Abs(Offset.x) <= HalfSize.x && Mathf.Abs(Offset.y) <= HalfSize.y;
    }

    private Vector2 PositionOf(Vector2 ScreenPosition)
    {
        RectTransform Area = this.Area;
        Vector2 Offset = ScreenPosition - (Vector2)Area.position;
        Vector2 HalfSize = Area.sizeDelta * 0.5f;

        float X = HalfSize.x > 0f ? Mathf.Clamp(Offset.x / HalfSize.x, -1f, 1f) : 0f;
        float Y = HalfSize.y > 0f ? Mathf.Clamp(Offset.y / HalfSize.y, -1f, 1f) : 0f;

        return new Vector2(X, Y);
    }
}
