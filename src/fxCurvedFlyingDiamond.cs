/*
 * Flies a diamond with CurvedGoToPoint from a start point to a target over 0.5 to 1 second, plays
 * a start sound within the first 0.1 second, and on arrival adds one diamond to the player and
 * destroys itself. The three entry points differ only in target: the top-bar diamond icon, any
 * transform, or a fixed position.
 */
using UnityEngine;

public class fxCurvedFlyingDiamond : MonoBehaviour {
	public CurvedGoToPoint MyCurveLogic;
	public AudioClip sfxStartFlying;
	 Vector3 initialpos;
	
	void Awake(){
		initialpos = ToolBox.V3CloneFrom(transform.position);
	}

	public void GoToDiamondsIcoOnTopBar(Vector3 From)
	{
		MyCurveLogic.OnFinished+= OnFlyFinish;
		MyCurveLogic.MoveFromToTransform(From,UI_Manager.Instance.IcoCurrentDiamonds,Random.Range(0.5f,1f));
		Invoke("PlaySound",Random.Range(0f,0.1f));
	}

	void PlaySound()
	{
		 
		SoundManager.Instance.PlaySound(sfxStartFlying,0.07f);
	}
	 
	public void GoTo(Transform FollowTranform, Vector3 From)
	{
		MyCurveLogic.OnFinished+= OnFlyFinish;
		MyCurveLogic.MoveFromToTransform(From,FollowTranform,Random.Range(0.5f,1f));
		Invoke("PlaySound",Random.Range(0f,0.1f));
	}
	public void GoToPos(Vector3 To, Vector3 From)
	{
		MyCurveLogic.OnFinished+= OnFlyFinish;
		// Setting the position here fixes the object's z, which Move keeps for the whole flight.
		this.transform.position = To;
		MyCurveLogic.MoveFromTo(From,To,Random.Range(0.5f,1f));
		Invoke("PlaySound",Random.Range(0f,0.1f));
	}

	/// <summary>
	/// Destroying the object ends the flight, so each diamond is counted only when it arrives.
	/// </summary>
	void OnFlyFinish()
	{
		GameLogic.Instance.AddDiamonds(1,true);
		 
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
