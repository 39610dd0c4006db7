using UnityEngine;

public class EffectPhoneCollect : MonoBehaviour {

    public ParticleSystem Particles;
    public TMPro.TextMeshPro txtQtyEarned;
    public bool Showing;
    /// <summary>
    /// Overwritten in Start with the text's real starting height.
    /// </summary>
    float YInit = -0.2240251f;

    public void CollectEffect()
    {
        Showing = true;
        Particles.Play();
        var v = ToolBox.V3CloneFrom(txtQtyEarned.transform.localPosition);
        v.y = YInit;
        txtQtyEarned.transform.localPosition = v;

        // A collect within 2 s of the last one drops that one's Stop, so the new effect runs its 2 s.
        CancelInvoke("Stop");
        Invoke("Stop", 2);
    }

    void Stop()
    {
        Showing = false;
        Particles.Stop();
        txtQtyEarned.text = string.Empty;
    }


	// Use this for initialization
	void Start ()
    {
        Particles = GetComponentInChildren<ParticleSystem>();
        txtQtyEarned = GetComponentInChildren<TMPro.TextMeshPro>();
        YInit = txtQtyEarned.transform.localPosition.y;
        // Starts idle, with particles stopped and text cleared.
        Stop();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // While idle, this re-stops the effect every frame. The text keeps drifting up at 0.25
        // units/s until CollectEffect resets its height.
        if (!Showing) Stop();
        txtQtyEarned.transform.localPosition += new Vector3(0, Time.deltaTime *0.25f,0);
	}
}
