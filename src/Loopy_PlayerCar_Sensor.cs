/*
 * Acts as a trigger on the player car: entering a collider on layer 11 ends the run, and entering
 * the object named LoopyLapScoreCollider scores a lap.
 */
using PathologicalGames;
using UnityEngine;

public class Loopy_PlayerCar_Sensor : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 11)
        {
            Loopy_GameLogic.Instance.GameOver();

        }else if(other.gameObject.name == "LoopyLapScoreCollider")
        {
            Loopy_GameLogic.Instance.OnLapScored();
        }
    }
}
