using UnityEngine;

/// <summary>
/// Bobs the object up and down around its placed position.
/// </summary>
public class AnimSignalCollect : MonoBehaviour {

    public float ySpeed;
    public float yAmplittude;
    float yOffset;

    void Update()
    {
        // Moves by the change of the bob offset, so the object swings around where it was put.
        float Offset = yAmplittude * Mathf.Sin(Time.time * ySpeed);
        transform.position += new Vector3(0, Offset - yOffset, 0);
        // Stored so the next frame moves only by the change in offset.
        yOffset = Offset;
    }
}
