/*
 * Activates the assigned hiddenContainer when Onclick runs. Nothing here deactivates it again.
 */
using UnityEngine;

public class btnShowHiddenDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void Onclick ()
    {
        hiddenContainer.SetActive(true);
    }

    public GameObject hiddenContainer;
}
