using UnityEngine;

/// <summary>
/// One status line, text and icon, filled and toggled by CanvasManager.
/// </summary>
public class OneInfoBar : MonoBehaviour
{

    public TMPro.TextMeshPro txtInfo;
    public tk2dSprite spIcon;
    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
