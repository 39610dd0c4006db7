/*
 * Picks one random car model for a non-player container and spins the container about its local z
 * axis; both steps run only when outside code calls Initialize and CustomUpdate.
 */
using UnityEngine;

public class LoopyOne_CarContainer : MonoBehaviour {

    public bool IsPlayer;

    public float RotationSpeed;

    public GameObject[] PossibleCars;

    public bool IsMoving;




    public void Initialize()
    {
        if (IsPlayer)
        {
            return;
        }

        // The int overload of Random.Range excludes the upper bound, so the index is always in
        // range, and exactly one car stays active.
        int RNDSelector = Random.Range(0, PossibleCars.Length);
        for(int x = 0; x < PossibleCars.Length; x++)
        {
            PossibleCars[x].SetActive(RNDSelector == x);
        }
    }


    public void CustomUpdate()
    {
        if (!IsMoving) {
            return;
        }

        Vector3 rot = transform.localRotation.eulerAngles;
        // RotationSpeed is added in degrees once per call, not scaled by elapsed time.
        rot.z += RotationSpeed;
        transform.localRotation = Quaternion.Euler(rot);
    }
	
}
