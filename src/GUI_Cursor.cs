/*
 * Holds a cursor texture and a drawing depth, which defaults to -100.
 */
using UnityEngine;

public class GUI_Cursor : GUIBehaviour
{
    public Texture2D CursorTexture;
    public int Depth = -100;
}
