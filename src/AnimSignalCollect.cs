using UnityEngine;

public class AnimSignalCollect : MonoBehaviour {

    public float ySpeed;
    public float yAmplittude;

    void Update()
    {
        transform.position += new Vector3(0, yAmplittude * Mathf.Sin(Time.time * ySpeed) , 0);
    }
}
