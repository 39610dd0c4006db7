// Stand-in for 2D Toolkit's tk2dSlicedSprite: its dimensions as a plain value, no rendering.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    private Vector2 _dimensions = new Vector2(50f, 50f);

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}
