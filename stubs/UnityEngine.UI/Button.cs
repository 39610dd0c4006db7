// Stand-in for Unity UI's UnityEngine.UI.Button: a field type only, no members are used.
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
