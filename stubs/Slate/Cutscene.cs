// Stand-in for the Slate sequencer's Slate.Cutscene: the game only uses it as a field type.
using UnityEngine;

namespace Slate
{
    public class Cutscene : MonoBehaviour
    {
    }
}
