/*
 * Runs a collectible pie that starts sliding back and forth across the screen once the clicker has
 * enough collects. Clicking the pie starts a timed buff that multiplies profits and tap power.
 * FixedUpdate drives the cycle: it checks the unlock, counts down to StartMoving, moves and
 * bounces the pie, then counts down the buff and launches the Stopbuff coroutine. StartBuff
 * multiplies GameLogic's and TapManager's until-close multipliers by BuffPower, and Stopbuff
 * divides by the same value, so BuffPower must not change between the two. Both coroutines also
 * pulse the character sprite's scale.
 */
using UnityEngine;
using System.Collections;

public class ClickerSkill_Pie : ClickerSkillBase
{
	//*****************************************************************
	public double TotalCollected = 0;

	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Pie Instance;
	void Awake() 
	{
		Instance = this;
	}
	#endregion 

	public static float BUFF_DURATION_BASE = 6;
	/// <summary>
	/// Compared against the clicker's QtyCollectsDone, not against taps, to decide the unlock.
	/// </summary>
	public static int TAPS_TO_UNLOCK= 50;

	public AudioClip sfxGoSmall;
	public AudioClip sfxGoBig;
	public AudioClip sfxTapCake;

	public MovingPie goMovingPie;
	public TotInitialTransform tinit_MovingPie ;

	public GameObject goSignalMultiplier;
	public tk2dUIProgressBar progressBuffDuration;
	public TMPro.TextMeshPro txtIcoEffectBuffPower;

	public bool bIsBuffEnabled = false;
	public bool bIsMoving = false;
	public bool bIsWorking = false;

	public int MovingRebounds = 0;

	public float MovingSpeed = 0;

	public double TimeToFinishBuff = 0;
	public double TotalBuffTime = 0;
	public double TimeToStartMoving = 0;

	/// <summary>
	/// The two character sprite scales that alternate during the pulse when the buff starts and
	/// ends.
	/// </summary>
	float SizeBig = 1.75f;
	float SizeSmall = 1.2f;

	double BuffPower = 0;

	//*****************************************************************
	void Start()
	{
		// The pie's starting transform is captured here so that StartMoving can return the pie to
		// this spot on each run.
		tinit_MovingPie = new TotInitialTransform(goMovingPie.transform);

		TotalCollected 	= TotSaver.LoadDouble("HongosCollected",true,0);

		IsUnlocked = TotSaver.LoadBoolean("SkillUnlockedPie", true, false);

		goSignalMultiplier.SetActive(false);
	}

	//*****************************************************************
	public override void StartWorking()
	{
		bIsMoving = false;
		bIsBuffEnabled = false;

		// Seconds of idle time before the pie next appears, between 10 and 20.
		TimeToStartMoving = Random.Range(10f,20f);
	}

	//*****************************************************************
	public void StartMoving()
	{
		bIsMoving = true;
		bIsBuffEnabled = false;

		MovingRebounds = 0;

		goMovingPie.transform.localPosition = tinit_MovingPie.LocalPosition;

		// Forces the speed positive, so the pie starts moving toward larger x unless the branch
		// below turns it.
		MovingSpeed = Mathf.Abs( MovingSpeed );

		if( Random.Range(0,2) == 1)
		{
			// Half the time it starts from x = -16, the right edge, moving toward smaller x.
			goMovingPie.transform.localPosition = new Vector3(-16 , goMovingPie.transform.localPosition.y , goMovingPie.transform.localPosition.z);	
			MovingSpeed = MovingSpeed * -1;	
		}

		goMovingPie.gameObject.SetActive( true);
	}

	//*****************************************************************
	public void StopMoving()
	{
		bIsMoving = false;
		bIsBuffEnabled = false;
		MovingRebounds = 0;
		goMovingPie.gameObject.SetActive( false);
		// After a missed pie, the next delay is shorter: 10 to 15 seconds.
		TimeToStartMoving = Random.Range(10f,15f);
	}

	//*****************************************************************
	public void OnClickMovingPie()
	{
		GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(MyClickerGame);

		bIsMoving = false;

		TotalCollected++;
		TotSaver.SaveDouble("HongosCollected",TotalCollected);

		// The secret skin unlocks at 25 collections, and the achievement receives the running
		// total on every click.
		if( TotalCollected >= 25 )
			SkinsManager.Instance.UnlockSecretSkin(SkinsManager.ESecretSkinName.Hongo);

		AchievementsManager.Instance.RegisterValue(EAchievementType.MUSH_COLLECTED,TotalCollected);
		
		StartCoroutine("StartBuff");
	}

	//*****************************************************************
	public IEnumerator StartBuff()
	{
		PlayFabManager.Instance.LogEvent("PowerCupCake_Took");

		goMovingPie.gameObject.SetActive( false);
	
		SoundManager.Instance.PlaySound( sfxGoBig , 1 );

		bIsBuffEnabled = true;

		// Example: with 5 boosts the buff lasts 6 + 5 * 0.1 = 6.5 seconds; TotalBuffTime keeps
		// that length for the progress bar.
		TimeToFinishBuff 	= BUFF_DURATION_BASE + ( MyClickerGame.Qty_Boosts_Done * 0.1 );
		TotalBuffTime = TimeToFinishBuff;

		bIsMoving = false;

		goSignalMultiplier.SetActive( true);

		// With 5 boosts, BuffPower is 1.2 + 5 * 0.2 = 2.2, or 4.4 once a skill multiplier of 2 is
		// applied; the label shows this final value.
		BuffPower = 1.2 + (MyClickerGame.Qty_Boosts_Done * 0.2);

		BuffPower *= ClickersBoost_Data.Instance.GetCurrent_Skill_Multiplier(MyClickerGame);

		txtIcoEffectBuffPower.text = "Profits x"+BuffPower;

		GameLogic.Instance.GlobalMultiplierUntilClose_Profits *= BuffPower;
		TapManager.Instance.TapPowerMultiplier_UntilClose *= BuffPower;

		// Alternates four big and three small scale steps 0.1 s apart, ending at the big size
		// while the buff lasts.
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeSmall,SizeSmall);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeSmall,SizeSmall);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeSmall,SizeSmall);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
	}


	//*****************************************************************
	public IEnumerator Stopbuff()
	{
		// Divides out the factor that StartBuff applied, using the same stored BuffPower.
		GameLogic.Instance.GlobalMultiplierUntilClose_Profits /= BuffPower;
		TapManager.Instance.TapPowerMultiplier_UntilClose /= BuffPower;

		goMovingPie.gameObject.SetActive( false);
		goSignalMultiplier.SetActive( false);

		bIsBuffEnabled = false;
		bIsMoving = false;

		// Rearms the idle countdown before the closing pulse plays.
		StartWorking();

		// The closing pulse ends at the small size and plays a shrink sound on each of its last
		// two steps.
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeSmall,SizeSmall);
		yield return new WaitForSeconds(0.1f);
		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeBig,SizeBig);
		yield return new WaitForSeconds(0.1f);

		SoundManager.Instance.PlaySound( sfxGoSmall , 0.6f );

		CanvasManager.Instance.CharacterSkinAnimator.Sprite.scale = new Vector3(SizeSmall,SizeSmall);
		yield return new WaitForSeconds(0.1f);

		SoundManager.Instance.PlaySound( sfxGoSmall , 0.6f );
	}


	//*****************************************************************
	void UpdateMyClickerDataBar()
	{
		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		else 
		{
			// Example: with 50 required and 38 collects done, the label shows Collect 12 more; the
			// cast to int drops any fraction.
			double LeftToCollect  = TAPS_TO_UNLOCK - MyClickerGame.QtyCollectsDone;
			txtRequirementDescription = "Collect "+((int)LeftToCollect )+" more to Learn Skill";
			MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;
		}
	}

	//*****************************************************************
	void FixedUpdate () 
	{
		if( !Inited )
			return;

		UpdateMyClickerDataBar();

		if( !IsUnlocked )
		{
			if( MyClickerGame.QtyCollectsDone >= TAPS_TO_UNLOCK )
			{
				Unlock();

				// The unlock is saved and the popup shown only when no pie has been collected yet;
				// StartMoving then shows the first pie immediately.
				if(TotalCollected == 0)
				{
					TotSaver.SaveBoolean("SkillUnlockedPie", true);
					ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame,true);
				}

				StartMoving();
			}

			return;
		}

		if( !bIsBuffEnabled && !bIsMoving )
		{		
			TimeToStartMoving -= Time.deltaTime;

			if( TimeToStartMoving < 0 )
			{
				StartMoving();		
			}

			return;
		}

		if( bIsBuffEnabled )
		{
			TimeToFinishBuff -= Time.deltaTime;
			progressBuffDuration.Value = (float)( TimeToFinishBuff / TotalBuffTime );
			if( TimeToFinishBuff < 0 )
			{
				// Cleared before Stopbuff starts so that this branch does not launch the coroutine
				// again on the next step.
				bIsBuffEnabled = false;

				StartCoroutine("Stopbuff");	
			}
		}
		else if( bIsMoving )		
		{
			// The pie moves MovingSpeed units per physics step; the step is not scaled by time.
			goMovingPie.transform.localPosition += new Vector3( MovingSpeed , 0,0 );

			if( MovingSpeed > 0 )
			{
				// The pie bounces between x = -25 and x = -16. Example: starting at -16 and moving
				// toward smaller x, it turns below -25 (1), above -16 (2) and below -25 (3), and
				// then counts as missed.
				if( goMovingPie.transform.localPosition.x > -16 )
				{
					MovingSpeed = MovingSpeed * -1;
					MovingRebounds++;
				}
			}
			else if( MovingSpeed < 0 )
			{
				if( goMovingPie.transform.localPosition.x < -25 )
				{
					MovingSpeed = MovingSpeed * -1;
					MovingRebounds++;
				}
			}

			// Three rebounds without a click end the run and log a miss.
			if( MovingRebounds >= 3 )
			{
				PlayFabManager.Instance.LogEvent("PowerCupCake_Missed");

				StopMoving();
			}
		}
	}
}
