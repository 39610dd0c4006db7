/*
 * Forwards each trigger entry on this collider to the linked avatar.
 */
using UnityEngine;

public class Flappy_Sensor : MonoBehaviour {
    public Flappy_Avatar MyFlappy;

    void OnTriggerEnter (Collider collision) {
        MyFlappy.OnTrigger(collision);
    }
}
