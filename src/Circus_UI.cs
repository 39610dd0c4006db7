/*
 * Drives the minigame's screens and clock: a 3-2-1 countdown, then a 30-second timer ticked once
 * per second, then a finish sequence that scores the taps. Start_Counting is reached through
 * OnClick_Start and CircusManager.Start_Challenge. It holds IsTapping false until the countdown
 * ends, and FinishTime sets it false again. The reward multiplier is computed from
 * CircusManager.Qty_Food_Done and handed to the rewards manager.
 */
using UnityEngine;
using System.Collections;

public class Circus_UI : MonoBehaviour {

	public static Circus_UI Instance	= null;

	public GameObject Container_Before	= null;
	public GameObject Container_OnTapping	= null;
	public TMPro.TextMeshPro txt_TimeToFinish	= null;
	public TMPro.TextMeshPro txt_3_2_1_Go	= null;
	public GameObject Container_OnFinished	= null;
	public TMPro.TextMeshPro txt_TapsDone	= null;
	public TMPro.TextMeshPro txt_YourMultiplier	= null;

	public AudioClip Circus_Music	= null;
	public AudioClip Circus_Ovation	= null;

	public TMPro.TextMeshPro[] Times_To_Unlock_Textes	= null;
	public GameObject[] Unlocked_Textes					= null;

	public int SecodsToFinish	= 0;

	void Awake()
	{
		Instance	= this;

		Container_Before.SetActive( true );
		// The tapping container stays hidden until PreCount_and_Start shows it.
		Container_OnTapping.SetActive( false );

		txt_3_2_1_Go.text	= string.Empty;

		PlayFabManager.Instance.LogEvent( "CIRCUS_LOADED" );
	}

	public void Start_Counting()
	{
		SoundManager.Instance.Stop_GlobalMusic();

		// Each run resets the clock to 30 seconds and clears the timer text until the countdown
		// ends.
		SecodsToFinish						= 30;
		txt_TimeToFinish.text	= string.Empty;

		CircusManager.Instance.IsTapping	= false;

		PlayFabManager.Instance.LogEvent( "CIRCUS_START" );

		// The countdown takes three 0.8-second waits, 2.4 seconds in all, before tapping opens.
		StartCoroutine( "PreCount_and_Start" );
	}

	IEnumerator PreCount_and_Start()
	{
		Container_OnTapping.SetActive( true );
		Container_OnFinished.SetActive( false );

		SoundManager.Instance.PlaySound( Circus_Music, 0.5f );

		txt_3_2_1_Go.text	= "3";
		yield return new WaitForSeconds( 0.8f );

		txt_3_2_1_Go.text	= "2";
		yield return new WaitForSeconds( 0.8f );

		txt_3_2_1_Go.text	= "1";
		yield return new WaitForSeconds( 0.8f );

		txt_TimeToFinish.text	= SecodsToFinish.ToString() + " secs";
		// The first tick comes one second later, so the display reads 30 and then 29 after one
		// second.
		InvokeRepeating( "OneSecondPass", 1f, 1f );

		CircusManager.Instance.IsTapping	= true;

		SoundManager.Instance.PlaySound( 
			CircusManager.Instance.sfx_clown_laughts[ UnityEngine.Random.Range( 0, CircusManager.Instance.sfx_clown_laughts.Length ) ], 1f );

		txt_3_2_1_Go.text	= "TAP TAP!";
		yield return new WaitForSeconds( 0.6f );

		txt_3_2_1_Go.text	= string.Empty;
	}

	void OneSecondPass()
	{
		SecodsToFinish--;

		txt_TimeToFinish.text	= SecodsToFinish.ToString() + " secs";

		if( SecodsToFinish <= 0 )
		{
			SecodsToFinish	= 0;

			// StartCoroutine runs FinishTime up to its first yield right away, so CancelInvoke
			// stops further ticks within this same call.
			StartCoroutine( "FinishTime" );	
		}
	}

	IEnumerator FinishTime()
	{
		CancelInvoke( "OneSecondPass" );

		SecodsToFinish	= 0;
		txt_TimeToFinish.text	= "Time's Up!";
		txt_TimeToFinish.fontSize	+= 5;

		CircusManager.Instance.IsTapping	= false;
		// Una vez finalizado, esperamos a que el fat clown se coma toda la comida que aún está en el aire.
		yield return new WaitUntil( ()=>{ return 0 >= CircusManager.Instance.Qty_Food_Floating; } );

		CircusManager.Instance.OnFinish_Challenge();

		SoundManager.Instance.PlaySound( Circus_Ovation, 0.5f );
		yield return new WaitForSeconds( 3f );

		Container_OnTapping.SetActive( false );
		Container_OnFinished.SetActive( true );

		txt_TapsDone.text		= CircusManager.Instance.Qty_Food_Done.ToString();

		// Calculamos el multiplicador a dar.
		double MultipyPerTap	= 0.0051;
		// For example, 100 items eaten gives 1 + 100 × 0.0051 = 1.51.
		double MultiplyEarned	= 1d + CircusManager.Instance.Qty_Food_Done * MultipyPerTap;

		PlayFabManager.Instance.LogEvent( "CIRCUS_FINISHED" );
		GameLogic.Instance.ManagerRewards.Apply_Circus_Multiplier( MultiplyEarned );

		// Printed with default double formatting, so no fixed decimal count is applied.
		txt_YourMultiplier.text	= MultiplyEarned.ToString();
	}

	public void OnClick_Start()
	{
		Container_Before.SetActive( false );
		CircusManager.Instance.Start_Challenge();
	}

	public void OnClick_Finish()
	{
		UI_Manager.Instance.Circus_Finish();
	}
}
