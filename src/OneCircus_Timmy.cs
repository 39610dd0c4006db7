/*
 * Acts as one helper launcher in the circus minigame. Initialize decides from the saved play count
 * whether it is unlocked and visible. While tapping is open, each frame it throws a pooled food
 * item once its randomized timer expires and then schedules the next throw.
 */
using UnityEngine;
using PathologicalGames;

public class OneCircus_Timmy : MonoBehaviour {

	public int TimmyID							= 0;
	public Transform LaunchPoint				= null;
	public bool IsOnLeft						= false;
	public string Animation_Name				= null;
	public tk2dSpriteAnimator animTimmy			= null;
	public bool IsUnlocked						= false;
	public float x_AdditionalForce				= 0f;


	// Veces que hay que jugar para que se desbloquee este hijo.
	public int TimesToUnlockTotal				= 0;
	public int TimesToUnlockCurrent				= 0;



	public float LaunchSpeed					= 0f;
	public float NextLaunchTime					= 0f;

	// Use this for initialization
	void Start () {
	
	}

	public void Initialize()
	{
		// For example, needing 10 with 4 plays saved leaves 6; zero or a negative value means
		// unlocked.
		TimesToUnlockCurrent	= TimesToUnlockTotal - CircusManager.Instance.TimesPlayed;

		IsUnlocked				= ( 0 >= TimesToUnlockCurrent );

		animTimmy.gameObject.SetActive( IsUnlocked );
	}

	public void StartLaunching()
	{
		float BaseSpeed	= LaunchSpeed;
		// The spread is ±one third of the base; for 0.75 the next throw comes 0.5 to 1.0 seconds
		// later.
		NextLaunchTime	= Time.time + UnityEngine.Random.Range( BaseSpeed - (BaseSpeed/3f), BaseSpeed + (BaseSpeed/3f) );
	}
	
	// Update is called once per frame
	void Update () {
	
		if( false == IsUnlocked )
			return;

		if( false == CircusManager.Instance.IsTapping )
			return;

		if( Time.time < NextLaunchTime )
			return;

		StartLaunching();

		Transform t	= PoolManager.Pools["CircusFood"].Spawn( CircusManager.Instance.prefab_OneFood.transform );
		t.position	= LaunchPoint.position;
		// A helper not on the left passes IsFromRight, so its sideways force is negated.
		t.GetComponent<OneCircusFood>().Initialize( !IsOnLeft, x_AdditionalForce );

		animTimmy.AnimationCompleted	= OnLaunchAnimFinish;
		animTimmy.Play( Animation_Name + "_Launch" );

		CircusManager.Instance.Qty_Food_Floating++;
	}

	void OnLaunchAnimFinish( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		animTimmy.Play( Animation_Name + "_Idle" );
	}
}
