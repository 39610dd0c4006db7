// Stand-in for 2D Toolkit's tk2dSpriteDefinition: only the name of the sprite a tk2dBaseSprite shows.
public class tk2dSpriteDefinition
{
    public string name;
}
