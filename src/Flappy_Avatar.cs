/*
 * Drives the flappy avatar through its Rigidbody. StartFlying resets it and launches it toward
 * negative X; FixedUpdate then sets horizontal speed and applies its own gravity each physics
 * step, and Flap sets a fixed upward speed and plays the flap animation. OnTrigger reverses and
 * mirrors the avatar on walls and kills it on spikes, reporting both to Flappy_Manager.
 */
using UnityEngine;

public class Flappy_Avatar : MonoBehaviour {
	
	public tk2dSpriteAnimator anim_Flappy;
	Rigidbody rig;
	public SphereCollider coll;
	Vector3 InitialPosition;
	public float Speed_X;
	bool IsFlying;
	/// <summary>
	/// Downward acceleration in units per second squared; with a 0.02 s physics step, vertical
	/// speed drops by 0.17 each step.
	/// </summary>
	float gravityAccel = 8.5f;


    void Start()
    {
		rig = gameObject.GetComponent<Rigidbody>();
		InitialPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		IsFlying = false;
		// Kinematic until StartFlying, so the body holds still before play.
		rig.isKinematic = true;
	}
	 
	public void StartFlying()
	{
		transform.localPosition = InitialPosition;
		anim_Flappy.transform.localScale = new Vector3(anim_Flappy.transform.localScale.x,Mathf.Abs(anim_Flappy.transform.localScale.y),1);
		 

		coll.enabled = true;
		rig.isKinematic = false;
		anim_Flappy.Play("FlappyIdle");


		// Every run starts heading toward negative X, whatever sign Speed_X had.
		Speed_X = -Mathf.Abs(Speed_X);
		Vector3 rot1;
		rot1 = new Vector3();
		rot1.x = Speed_X;
		rot1.z = 0;
		rot1.y = rig.velocity.y - gravityAccel * Time.deltaTime;
		
		 

		anim_Flappy.gameObject.transform.localScale = new Vector3(1,1,1);
		rig.velocity = rot1;
		IsFlying = true;
		Flap();
		

	}

	void FixedUpdate()
	{
		if(!IsFlying)
			return;

		Vector3 rot1;
		rot1 = new Vector3();
		rot1.x = Speed_X;
		rot1.z = 0;
		rot1.y = rig.velocity.y - gravityAccel * Time.deltaTime;

		rig.velocity = rot1;

	}

	public void Flap()
	{
		rig.isKinematic = false;
		Vector3 rot1;
		rot1 = new Vector3();
		rot1.x = rig.velocity.x;
		rot1.z = 0;
		// Replaces the vertical speed with 6 however fast it was falling, and keeps the horizontal
		// speed.
		rot1.y = 6f;
		rig.velocity = rot1;
		 

		
		// The completion callback is set per flap and cleared when it fires, so the avatar returns
		// to idle once per flap.
		anim_Flappy.AnimationCompleted = OnFlapAnim_completed;
		anim_Flappy.Play("FlappyFlap");
	}

	void OnFlapAnim_completed(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		anim_Flappy.AnimationCompleted = null;
		anim_Flappy.Play("FlappyIdle");
	}

	public void OnTrigger(Collider collision){
		 
		if ( collision.gameObject.tag=="FlappyWall") {
			// The collider is off for 0.1 s so the same wall doesn't fire again while the avatar
			// turns.
			coll.enabled = false;
			Invoke("RenableColl",0.1f);
			Speed_X *= -1;

			// Mirrors the sprite horizontally to face the new direction.
			anim_Flappy.gameObject.transform.localScale = new Vector3(anim_Flappy.gameObject.transform.localScale.x*-1,1,1);
			Flappy_Manager.Instance.On_WallTouched();
		}
		else if( collision.gameObject.tag=="FlappySpike")
		{
			Dead();
		}
	}

	void RenableColl()
	{
		coll.enabled = true;
	}

	void Dead()
	{
		Flappy_Manager.Instance.GameOver();
		coll.enabled = false;

		// Flips the sprite upside down and gives a small upward pop; with IsFlying false,
		// FixedUpdate stops setting the velocity.
		anim_Flappy.transform.localScale = new Vector3(anim_Flappy.transform.localScale.x,-Mathf.Abs(anim_Flappy.transform.localScale.y),1);
		
		Vector3 rot1;
		rot1 = new Vector3();
		rot1.x = 0;
		rot1.z = 0;
		rot1.y = 1.5f;
		rig.velocity = rot1;
		IsFlying = false;
	}
}
