// Stand-in for 2D Toolkit's tk2dTextMesh: the text as a plain value, which the engine stand-in's text screen lists.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    private string _text = string.Empty;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }
}
