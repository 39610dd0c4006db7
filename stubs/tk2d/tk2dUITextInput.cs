// Stand-in for 2D Toolkit's tk2dUITextInput: the typed text as a plain value. There is no keyboard; the engine
// stand-in's Engine.Type calls SimulateType. The game listens to no change event of it.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
    private string text = "";

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    // True once SetFocus was called (the keyboard would open).
    public bool IsFocus { get; private set; }

    public void SetFocus()
    {
        IsFocus = true;
    }

    // Typing into the field sets its text; a disabled input takes no typing, as in tk2d.
    internal void SimulateType(string text)
    {
        if (!enabled)
            return;
        Text = text;
    }
}
