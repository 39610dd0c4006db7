// Stand-in for 2D Toolkit's tk2dUITouch: the position of a touch.
using UnityEngine;

public struct tk2dUITouch
{
    public Vector2 position;
}
