// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip: a clip known by its name only, no frames.
public class tk2dSpriteAnimationClip
{
    public string name = string.Empty;
}
