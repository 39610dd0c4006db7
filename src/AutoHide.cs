using UnityEngine;

/// <summary>
/// Only the Renderer's enabled flag is cleared, so the object stays active and its scripts and
/// colliders keep running while invisible.
/// </summary>
public class AutoHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
