// Stand-in for Unity UI's UnityEngine.EventSystems.UIBehaviour: the base of the UI components, a plain MonoBehaviour.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
