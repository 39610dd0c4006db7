// Stand-in for TextMesh Pro's TMPro.TextMeshPro (the 3D text component): all it has is TMP_Text's plain values.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
