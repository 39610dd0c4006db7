using UnityEngine;

public class btnShowNewsPopUp : MonoBehaviour {
    public bool IsFromOptions = false;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void ShowPopup()
    {
        // Outside the options screen the button hides itself once pressed. From options it stays
        // visible.
        if(!IsFromOptions)
            this.gameObject.SetActive(false);
        UI_Manager.Instance.ShowModal(EModalPopUpType.NEWS, false);
    }
}
