// Stand-in for 2D Toolkit's tk2dBaseSprite: the sprite name, colour and scale as plain values, no rendering.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
    private tk2dSpriteDefinition currentSprite = new tk2dSpriteDefinition { name = string.Empty };
    private Color _color = new Color(1f, 1f, 1f, 1f);
    private Vector3 _scale = Vector3.one;

    // The definition of the sprite last set, whose name is the one given to SetSprite.
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return currentSprite; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    // There is no sprite collection here, so every name is found.
    public bool SetSprite(string spriteName)
    {
        currentSprite = new tk2dSpriteDefinition { name = spriteName };
        return true;
    }
}
