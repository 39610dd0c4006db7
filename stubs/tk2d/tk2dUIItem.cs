// Stand-in for 2D Toolkit's tk2dUIItem: a tappable item. There is no touch input; the engine stand-in's tap
// (Engine.Tap) calls SimulateTap, and its hold (Engine.Hold) SimulateDown and later SimulateUp; they fire the events
// and send the messages in the order tk2d does.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action OnRelease;

    public event Action<tk2dUIItem> OnDownUIItem;
    public event Action<tk2dUIItem> OnUpUIItem;
    public event Action<tk2dUIItem> OnClickUIItem;
    public event Action<tk2dUIItem> OnReleaseUIItem;

    // The object that receives the SendMessageOn*MethodName messages, with this item as the argument.
    public GameObject sendMessageTarget = null;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    private tk2dUITouch touch;

    // The last touch on this item; its position is where the item was when it was tapped.
    public tk2dUITouch Touch
    {
        get { return touch; }
    }

    // A tap: touch down and up on this item.
    internal bool SimulateTap()
    {
        if (!SimulateDown())
            return false;
        SimulateUp();
        return true;
    }

    // The screen, one unit a pixel (as Camera.ScreenToWorldPoint takes it), reaches this far from the main camera.
    const float ScreenReach = 2000f;

    // The touch goes down on this item. As with tk2d's raycast, a disabled item, one whose collider is disabled,
    // or one moved off the screen, is not hit.
    internal bool SimulateDown()
    {
        Collider itemCollider = GetComponent<Collider>();
        if (!enabled || (itemCollider != null && !itemCollider.enabled))
            return false;
        Camera view = Camera.main;
        if (view != null && Vector3.Distance(transform.position, view.transform.position) > ScreenReach)
            return false;

        touch = new tk2dUITouch { position = transform.position };

        if (OnDown != null) { OnDown(); }
        if (OnDownUIItem != null) { OnDownUIItem(this); }
        DoSendMessage(SendMessageOnDownMethodName);
        return true;
    }

    // The touch is released over this item.
    internal void SimulateUp()
    {
        if (OnClick != null) { OnClick(); }
        if (OnClickUIItem != null) { OnClickUIItem(this); }
        DoSendMessage(SendMessageOnClickMethodName);

        if (OnRelease != null) { OnRelease(); }
        if (OnReleaseUIItem != null) { OnReleaseUIItem(this); }
        DoSendMessage(SendMessageOnReleaseMethodName);

        if (OnUp != null) { OnUp(); }
        if (OnUpUIItem != null) { OnUpUIItem(this); }
        DoSendMessage(SendMessageOnUpMethodName);
    }

    private void DoSendMessage(string methodName)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
            sendMessageTarget.SendMessage(methodName, this);
    }
}
