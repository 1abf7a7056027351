/*
 * Keeps an orthographic camera following the player inside a box set by marker transforms. Awake
 * turns the markers' positions into the range the camera centre may take. Each frame Update eases
 * the camera toward the player plus offsets, clamped to that range. Events flip the horizontal
 * offset or toggle vertical tracking.
 */
using UnityEngine;
using System;

public class CameraControl2d : EventListener
{
    public Transform[] Bounds;
    public float boundingBoxPadding;
    public Rect BoundRect;
    public float OffsetHorzontal;
    public float OffsetVertical;
    public bool TrackHorizontal = true;
    public bool TrackVertical = true;
    public float DampTime = 0.15f;

    private Vector3 Velocity = Vector3.zero;

    public override void Awake()
    {
        base.Awake();

        // Starting at the infinities lets the first marker set all four extremes.
        float minX = Single.PositiveInfinity;
        float maxX = Single.NegativeInfinity;
        float minY = Single.PositiveInfinity;
        float maxY = Single.NegativeInfinity;

        foreach (Transform t in this.Bounds)
        {
            Vector3 v = t.position;
            minX = Mathf.Min(minX, v.x);
            maxX = Mathf.Max(maxX, v.x);
            minY = Mathf.Min(minY, v.y);
            maxY = Mathf.Max(maxY, v.y);
        }

        Camera Camera        = this.GetComponent<Camera>();
        float camSize        = Camera.orthographicSize;
        float camHorizontalExtent = camSize * Camera.aspect;

        // The box shrinks by the half-view on each side so the view's edges, not its centre, stop
        // at the markers: with orthographicSize 5, aspect 1.6 and markers spanning x 0 to 40, the
        // centre may range over x 8 to 32.
        this.BoundRect = Rect.MinMaxRect(minX + camHorizontalExtent, minY + camSize, maxX - camHorizontalExtent, maxY - camSize);
    }

    public void Update()
    {
        if (this.TrackHorizontal || this.TrackVertical)
        {
            Vector3 Position = this.MyTransform.position;

            float x = this.TrackHorizontal ? this.Player.MyTransform.position.x : Position.x;
            // With vertical tracking off, y is pinned to the bottom of the range rather than held
            // at the current height.
            float y = this.TrackVertical   ? this.Player.MyTransform.position.y : this.BoundRect.yMin;

            x += this.OffsetHorzontal;
            y += this.OffsetVertical;

            x = Mathf.Clamp(x, this.BoundRect.xMin, this.BoundRect.xMax);
            y = Mathf.Clamp(y, this.BoundRect.yMin, this.BoundRect.yMax);

            Vector3 NewPosition       = new Vector3(x, y, Position.z);

            // SmoothDamp keeps its speed in Velocity between frames, so that field must persist
            // across calls.
            this.MyTransform.position = Vector3.SmoothDamp(Position, NewPosition, ref this.Velocity, this.DampTime);
        }
    }

    public override void OnEvent(System.Object Sender, EventManager.Events TypeOfEvent, System.Object Param = null)
    {
        switch (TypeOfEvent)
        {
            case EventManager.Events.Flipped:
                // Negating the offset moves it to the other side of the player when the Flipped
                // event arrives.
                this.OffsetHorzontal *= -1;
                break;

            case EventManager.Events.VerticalTrackToggle:
                this.TrackVertical = !this.TrackVertical;
                break;
        }
    }
}
