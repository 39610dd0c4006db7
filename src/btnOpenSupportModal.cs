using UnityEngine;

public class btnOpenSupportModal : MonoBehaviour
{
    public GameObject ModalSupportContainer;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Needs a ModalSupport component on the assigned container, opened without a tween.
    /// </summary>
    public void OnClick()
    {
        ModalSupportContainer.GetComponent<ModalSupport>().Show_NoTween();
    }
}
