using UnityEngine;

public class AnimatedPlayer : MonoBehaviour {

    public float Y;
    Vector3 InitPos;

    // Use this for initialization
    void Start() {
        InitPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }

    // Update is called once per frame
    void Update() {
        // Set absolutely from InitPos, so any other change to localPosition is overwritten each
        // frame; Y is the bob height.
        transform.localPosition = InitPos + new Vector3(0, Mathf.Sin(Time.time) * Y, 0);

    }
}
