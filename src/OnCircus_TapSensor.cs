/*
 * Forwards a mouse-down on this object's collider to CircusManager.OnTap_Background.
 */
using UnityEngine;

public class OnCircus_TapSensor : MonoBehaviour {

	void OnMouseDown()
	{
		CircusManager.Instance.OnTap_Background();
	}
}
