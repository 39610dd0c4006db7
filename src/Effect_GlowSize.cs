/*
 * Pulses the object's scale around its start size by adding sin(time) × 0.2 to every axis, so a
 * scale of 1 swings between 0.8 and 1.2.
 */
using UnityEngine;

public class Effect_GlowSize : MonoBehaviour {
	Vector3 OriginalScale;
	
	public float Strenght;
	
	void Start () {
		OriginalScale = new Vector3(transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 GlowStrength = new Vector3(1f,1f,1f);
		GlowStrength *= Mathf.Sin(Time.time) * 0.2f;
		transform.localScale = OriginalScale + GlowStrength;
	}
}
