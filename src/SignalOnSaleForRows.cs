/*
 * Reads ClickerSkill_Magnate.Instance.bIsSaleOn every frame but takes no action on it.
 */
using UnityEngine;

public class SignalOnSaleForRows : MonoBehaviour
{
	void Update () 
    {
        if (ClickerSkill_Magnate.Instance.bIsSaleOn)
        {
        }
    }
}
