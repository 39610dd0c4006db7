using UnityEngine;

public class btnOpenPrestige : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
    /// <summary>
    /// Debug button that opens the prestige modal directly.
    /// </summary>
    public void OnClick()
    {
        UI_Manager.Instance.ModalPrestige.Show(true);
    }
}
