/*
 * Sets GameLogic's time multiplier to this button's Multiplier and saves it under
 * "TimeMultiplier".
 */
using UnityEngine;

public class btnDebugChangeTimeMutiplier : MonoBehaviour
{
    public double Multiplier;
	void Start () {

    }
	
	void OnClick ()
    {
        GameLogic.Instance.TimeMultiplier = Multiplier;
        TotSaver.SaveDouble("TimeMultiplier", Multiplier);
    }
}
