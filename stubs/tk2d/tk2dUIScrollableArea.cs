// Stand-in for 2D Toolkit's tk2dUIScrollableArea: the content length as a plain value and the container of the content.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    // The object that holds the scrolled content.
    public GameObject contentContainer;

    private float contentLength = 0f;

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; }
    }

    // A scrollable area always has its content object; a blank one stands in for one not set up.
    void Awake()
    {
        if (contentContainer == null)
        {
            contentContainer = new GameObject("contentContainer");
            contentContainer.transform.SetParent(transform, false);
        }
    }
}
