/*
 * Adds 500 diamonds through GameLogic each time OnClick runs.
 */
using UnityEngine;

public class btnDebugAddDiamonds : MonoBehaviour
{
	void Start () {
		
	}
	
	void OnClick ()
    {
        GameLogic.Instance.AddDiamonds(500);
    }
}
