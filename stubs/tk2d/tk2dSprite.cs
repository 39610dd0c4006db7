// Stand-in for 2D Toolkit's tk2dSprite: a tk2dBaseSprite with nothing of its own that the game uses.
public class tk2dSprite : tk2dBaseSprite
{
}
