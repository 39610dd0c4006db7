using UnityEngine;

/// <summary>
/// Pulses the vertical scale around 1 as a sine wave, ranging from 1 - Amplitud to 1 + Amplitud.
/// </summary>
public class Circus_MovingAnim : MonoBehaviour {

	public float Speed;
	public float Amplitud;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 pos	= transform.localScale;
		// Uses the global time, so objects sharing the same Speed stay in phase.
		pos.y	= 1f + Mathf.Sin( Time.time * Speed ) * Amplitud;
		transform.localScale = pos;
	}
}
