/*
 * Opens the social links container and logs a POPUP_SOCIAL_LINKS event when clicked.
 */
using UnityEngine;

public class btnSocialInOptions : MonoBehaviour {
    public GameObject ContainerModalSocial;

	public void OnClick()
	{
		ContainerModalSocial.SetActive (true);
		PlayFabManager.Instance.LogEvent("POPUP_SOCIAL_LINKS", null, false);
	}
}
