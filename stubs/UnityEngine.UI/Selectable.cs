// Stand-in for Unity UI's UnityEngine.UI.Selectable: only the base of Button, no members are used.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }
}
