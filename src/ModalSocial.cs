/*
 * Unity component that hides its own game object by deactivating it.
 */
using UnityEngine;

public class ModalSocial : MonoBehaviour
{
    public void Hide() {
        // Deactivation also disables this object's children until it is reactivated.
        gameObject.SetActive(false);
    }
}
