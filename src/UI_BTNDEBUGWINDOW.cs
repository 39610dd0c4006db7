/*
 * Opens the debug window through UI_Manager when clicked.
 */
using UnityEngine;

public class UI_BTNDEBUGWINDOW : MonoBehaviour
{
    void Start()
    {

    }

    void OnClick()
    {
        UI_Manager.Instance.DebugWindow.Show(true);
    }
}
