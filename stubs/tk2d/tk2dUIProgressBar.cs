// Stand-in for 2D Toolkit's tk2dUIProgressBar: the fill value as a plain number, no rendering.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
    private float percent = 0f;

    // As in tk2d, the value is kept between 0 and 1.
    public float Value
    {
        get { return percent; }
        set { percent = Mathf.Clamp01(value); }
    }
}
