/*
 * Runs a timed tapping minigame: during the timed phase, each background tap throws a pooled food
 * item, unlocked helpers throw more on their own timers, and each item that reaches the clown is
 * counted and despawned. Initialize must run before Start_Challenge, because it creates the
 * "CircusFood" pool, loads the play count and configures the helpers by array position.
 * Qty_Food_Floating is shared with the helpers and the UI; it rises with each launch and falls
 * with each hit.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class CircusManager : MonoBehaviour {

	public static CircusManager Instance			= null;

	public tk2dSprite prefab_OneFood			= null;
	public tk2dSpriteAnimator animPresentador	= null;
	public Transform t_Host_foodLaunch_point	= null;
	public tk2dSpriteAnimator animFatClown		= null;

	public bool IsTapping						= false;
	public int Qty_Food_Done					= 0;

	public AudioClip[] sfx_clown_laughts		= null;

	// Esta cantidad sube cuando se lanza comida y se baja cuando el clown se la come de golpe.
	public int Qty_Food_Floating	= 0;

	public OneCircus_Timmy[] All_TimmyArtists	= null;
	public int TimesPlayed						= 0;

	/// <summary>
	/// Seconds between throws for the helper at the same index.
	/// </summary>
	float[] All_Timmies_SpeedLaunch	= new float[]{	0.75f,
														0.6f,
														0.35f,
														0.25f,
														0.15f }; 

	/// <summary>
	/// Total plays needed to unlock the helper at the same index.
	/// </summary>
	int[] All_Timmies_UnlockLevel	= new int[]{ 2, 5, 10, 25, 50 };

	void Awake()
	{
		Instance	= this;
	}


	public void Initialize()
	{
		if( false == PoolManager.Pools.ContainsKey( "CircusFood" ) )
			PoolManager.Pools.Create( "CircusFood" );

		TimesPlayed	= TotPlayerPref.GetInt( "CircusTimes", 0 );

		IsTapping		= false;
		Qty_Food_Done	= 0;
		Qty_Food_Floating	= 0;

		animPresentador.Play( "Presentador_Idle" );
		animFatClown.Play( "FatClown_IdleStart" );

		// i indexes both tables and the UI arrays in step, so at most five helpers fit.
		int i=0;
		foreach( OneCircus_Timmy OneTimmy in All_TimmyArtists )
		{
			OneTimmy.TimmyID		= i;
			OneTimmy.LaunchSpeed	= All_Timmies_SpeedLaunch[ i ];
			OneTimmy.TimesToUnlockTotal	= All_Timmies_UnlockLevel[ i ];

			OneTimmy.Initialize();

			if( OneTimmy.IsUnlocked )
			{
				Circus_UI.Instance.Times_To_Unlock_Textes[ i ].gameObject.SetActive( false );
				Circus_UI.Instance.Unlocked_Textes[ i ].SetActive( true );
			} else
			{
				Circus_UI.Instance.Times_To_Unlock_Textes[ i ].gameObject.SetActive( true );
				Circus_UI.Instance.Unlocked_Textes[ i ].SetActive( false );
				// For example, with 2 plays saved, the second helper (which needs 5) shows "Play 3
				// Times to Unlock".
				Circus_UI.Instance.Times_To_Unlock_Textes[ i ].text = "Play " + OneTimmy.TimesToUnlockCurrent.ToString() + " Times to Unlock";
			}

			i++;
		}
	}

	// Use this for initialization
	void Start () {
	
	}


	public void Start_Challenge()
	{
		Circus_UI.Instance.Start_Counting();

		foreach( OneCircus_Timmy OneTimmy in All_TimmyArtists )
		{
			OneTimmy.StartLaunching();
		}
	}

	public void OnFinish_Challenge()
	{
		// Saved at once so that the next Initialize unlocks helpers against the new total.
		TimesPlayed++;

		TotPlayerPref.SetInt( "CircusTimes", TimesPlayed );

		animFatClown.Stop();
		animFatClown.Play( "FatClown_IdleFinal" );
	}


	public void OnTap_Background()
	{
		// Circus_UI keeps this false during the countdown and after time runs out.
		if( false == IsTapping )
			return;

		// Presentador lanzando comida al ver que tappeamos.
		Transform t	= PoolManager.Pools["CircusFood"].Spawn( prefab_OneFood.transform );
		t.position	= t_Host_foodLaunch_point.position;
		t.GetComponent<OneCircusFood>().Initialize();

		animPresentador.AnimationCompleted	= OnLaunchAnimFinish;
		animPresentador.Play( "Presentador_Launch" );

		Qty_Food_Floating++;
	}

	void OnLaunchAnimFinish( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		animPresentador.Play( "Presentador_Idle" );
	}

	public void OnFood_Hit_Clown( OneCircusFood food )
	{
		// Range(0, 10) gives 0 to 9, so about two hits in ten trigger a laugh.
		if( UnityEngine.Random.Range( 0, 10 ) < 2 )
			SoundManager.Instance.PlaySound( sfx_clown_laughts[ UnityEngine.Random.Range( 0, sfx_clown_laughts.Length ) ], 0.5f );



		Qty_Food_Done++;

		PoolManager.Pools["CircusFood"].Despawn( food.transform );

		// Animamos el clown comiendo comida.
		animFatClown.AnimationCompleted	= OnClownBite_Ended;
		animFatClown.Play( "FatClown_Bite" );

		// FinishTime waits for this count to return to zero before scoring.
		Qty_Food_Floating--;
	}

	void OnClownBite_Ended( tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip )
	{
		animFatClown.Play( "FatClown_IdleStart" );
	}
}
