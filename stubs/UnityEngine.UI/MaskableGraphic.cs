// Stand-in for Unity UI's UnityEngine.UI.MaskableGraphic: no masking here, only the Graphic it derives from.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
