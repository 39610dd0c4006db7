/*
 * Moves the object along its up axis at SpeedY and snaps it back to its start once it drifts more
 * than 0.2 units, giving a looping bob; ShowEffect shows its container for four seconds.
 */
using UnityEngine;

public class ArrowLeveling : MonoBehaviour {


	Vector3 InitPos;
	public float SpeedY;
	public bool AutoHide;
	public GameObject Container;

	
	void Start () {
		InitPos = ToolBox.V3CloneFrom(transform.localPosition);
		Container.SetActive(!AutoHide);
	}
	
	public void ShowEffect()
	{ 
		Container.SetActive(true);
		Invoke("Hide",4f);

	}
	
	void Hide()
	{
		Container.SetActive(false);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		transform.localPosition +=transform.up * (SpeedY * Time.deltaTime);
		
		// At SpeedY 1 and a steady 60 fps, 13 frames pass before the reset (13/60 ≈ 0.217 > 0.2).
		if(Vector3.Distance(transform.localPosition,InitPos)>0.2f)
		{
			transform.localPosition = InitPos;	
		}
	}
}
