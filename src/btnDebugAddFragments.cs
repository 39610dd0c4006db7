/*
 * Button component with a double Qty field that can be set for each instance.
 */
using UnityEngine;

public class btnDebugAddFragments : MonoBehaviour
{
    public double Qty;
	void Start () {

     

    }
	
	void OnClick ()
    {
    }
}
