/*
 * Runs a helper cat that unlocks after enough taps since the clicker was discovered. It then
 * periodically shows a notification icon, and clicking that icon starts a timed buff during which
 * one or two cats auto-tap for money. FixedUpdate drives the whole cycle: it refreshes the label
 * and checks the unlock, counts down to the notification, then counts down the buff and fires each
 * cat's tap timer. The flags bIsNotif and bKatIsTapping decide which countdown runs, and
 * StartWorking clears them and rearms the notification timer. The collection count and the
 * discovery tap total are persisted through TotSaver.
 */
using UnityEngine;

public class ClickerSkill_Kitty : ClickerSkillBase
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Kitty Instance;
	void Awake() 
	{
		Instance = this;

		goKitt.gameObject.SetActive( false );

		// The 99999999 default for TapsWhenDiscovered keeps TapsLeftToUnlock hugely positive, so
		// no unlock can happen until DoWhenClickerDiscovered stores the real tap count.
		TotalCollected 			= TotSaver.LoadDouble("TapKittyCollected",true,0);
		TapsWhenDiscovered 		= TotSaver.LoadDouble("TapsWhenDiscovered",true,99999999);

		// Captured before the icon is ever moved, so ShowNotif can put the icon back at this spot
		// before each slide.
		initT_NotifIcon 				= new TotInitialTransform( goKittyNotificationIcon.transform );

		goKittyNotificationIcon.gameObject.SetActive( false );
		goKittyNotificationIcon_Fantasy.gameObject.SetActive( false );

		bIsNotif 	= false;
		bIsTapping 	= false;

		toPrint 	= new Currency();
	}
	#endregion 

	public static float BUFF_DURATION_BASE = 15;
	public static double QTY_TAPS_TO_UNLOCK = 1000;

	public AudioClip sfxMew;
	public GameObject goKitt;

	public tk2dUIProgressBar progressBuffDuration;

	public GameObject goKittyNotificationIcon;
	TotInitialTransform initT_NotifIcon;

	public GameObject goKittyNotificationIcon_Fantasy;
	public GameObject goKitt_Fantasy;

	public TapZap prefabFXTap;

	public bool bKatIsTapping = false;

	public double TimeToNotif = 0;
	public double DurationToFinishTaps = 0;
	public double TotalBuffTime = 0;

	bool bIsNotif = false;
	bool bIsTapping = false;

	double TimeToTap = 0.1f;
	double TimeToTap_Fantasy = 0.08f;
	double TotalCollected 	= 0;
	double TapsToUnlock = 0;
	public double TapsWhenDiscovered 	= 0;

	Currency toPrint 	= null;

	//*****************************************************************
	public override void DoWhenClickerDiscovered()
	{
		base.DoWhenClickerDiscovered();

		// Taps that count toward unlocking are measured from this snapshot of TapManager's running
		// total.
		TapsWhenDiscovered 	= TapManager.Instance.TapsTotalQty;

		TotSaver.SaveDouble("TapsWhenDiscovered",TapsWhenDiscovered);	
	}

	//*****************************************************************
	public override void StartWorking()
	{
		goKitt.SetActive( false );

		bIsNotif 		= false;
		bIsTapping 		= false;
		bKatIsTapping 	= false;

		// Seconds until the next notification, a float between 25 and 45.
		TimeToNotif 				= Random.Range(25f,45f);
	}

	//*****************************************************************
	public void ShowNotif()
	{
		bIsNotif = true;

		goKittyNotificationIcon.gameObject.SetActive( true );
		goKittyNotificationIcon.transform.position	= initT_NotifIcon.Position;

		goKittyNotificationIcon_Fantasy.gameObject.SetActive( ClickerSkill_Fantasy.Instance.IsUnlocked );

		// Each notification slides the icon by -0.15 on x over half a second, starting from the
		// restored initial position.
		iTween.MoveBy(goKittyNotificationIcon, 
			iTween.Hash("x", -0.15, 
				"time", 0.5f 
			));
	}

	//*****************************************************************
	public void OnClick_NotifCat()
	{
		// The first collection ever shows the skill info popup; later collections dispatch the
		// special-skill event instead.
		if( TotalCollected == 0 )
			ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame,true);
		else 
			GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(MyClickerGame);

		TotalCollected++;
		TotSaver.SaveDouble("TapKittyCollected",TotalCollected);

		PlayFabManager.Instance.LogEvent("PowerKitty_Took");

		goKittyNotificationIcon.gameObject.SetActive( false );
		goKitt.SetActive( true );

		goKitt_Fantasy.SetActive( ClickerSkill_Fantasy.Instance.IsUnlocked );

		bIsTapping 		= true;
		bKatIsTapping 	= true;

		// The buff grows by 0.1 s per level: LevelOwned 9 gives 15 + 10 * 0.1 = 16 seconds, which
		// is also kept as TotalBuffTime for the progress bar ratio.
		DurationToFinishTaps 	= BUFF_DURATION_BASE + (MyClickerGame.LevelOwned +1) * 0.1;
		TotalBuffTime = DurationToFinishTaps;

		SoundManager.Instance.PlaySound( sfxMew , 10f);

		AchievementsManager.Instance.RegisterValue( EAchievementType.TAPKITTY_DONE , TotalCollected );
	}

	//*****************************************************************
	void UpdateMyClickerDataBar()
	{
		// Example: with 1000 taps required, 5200 taps in total and 5000 at discovery, 800 taps
		// remain; the value reaches zero or goes negative once enough taps are made.
		double TapsLeftToUnlock = QTY_TAPS_TO_UNLOCK - (TapManager.Instance.TapsTotalQty - TapsWhenDiscovered);

		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		else 
		{
			txtRequirementDescription = "Do "+TapsLeftToUnlock+" more taps to Learn Skill";
			MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;
			
			// Unlocking also needs at least one level owned. Calling ShowNotif right after
			// StartWorking makes the first notification appear at once instead of after the random
			// delay.
			if(TapsLeftToUnlock <= 0 && MyClickerGame.LevelOwned > 0) 
			{ 
				Unlock(); 
				StartWorking();
				ShowNotif();
			}
		}	
	}

	//*****************************************************************
	void FixedUpdate () 
	{
		if( !Inited )
			return;
	
		UpdateMyClickerDataBar();

		if( !IsUnlocked )
			return;

		// The notification countdown pauses while a buff runs or while an icon is already waiting
		// to be clicked.
		if( !bKatIsTapping && !bIsNotif )
		{
			TimeToNotif -= Time.deltaTime;

			if( TimeToNotif < 0 )
				ShowNotif();
		}

		if( bKatIsTapping )
		{
			DurationToFinishTaps -= Time.deltaTime;
			progressBuffDuration.Value = (float)( DurationToFinishTaps / TotalBuffTime );

			// When the buff runs out, StartWorking hides the cat, clears the flags and draws a new
			// notification delay.
			if( DurationToFinishTaps < 0 )
			{
				StartWorking();	
				return;
			}

			TimeToTap 			-= Time.deltaTime;
			TimeToTap_Fantasy 	-= Time.deltaTime;
			if( TimeToTap < 0 )		Do_CommonCat_Tap();
			if( TimeToTap_Fantasy < 0 )		Do_FantasyCat_Tap();
		}
	}

	//*****************************************************************
	void Do_CommonCat_Tap()
	{
		// Returning here leaves TimeToTap negative, so the tap is retried on the next physics step
		// once STOP_UPDATING clears.
		if( GameLogic.Instance.STOP_UPDATING )
			return;

		TimeToTap 		= 0.1; 

		// TapCriticalChange is used as a percentage: with a chance of 3, a roll between 0.1 and
		// 100 lands at or below 3 roughly 3% of the time.
		float RandomCrit 		= Random.Range(0.1f,100f);
		bool IsCritical 		= RandomCrit <= TapManager.Instance.TapCriticalChange;  

		if( IsCritical )
		{
			// The integer Random.Range excludes its maximum, so a critical tap pays 10 to 24 times
			// the tap power.
			double TappingPower = TapManager.Instance.TapPower_Calculated * Random.Range(10,25);
			GameLogic.Instance.AddMoney( TappingPower );
			GameLogic.Instance.MoneyLifeTimeThisSeasson += TappingPower;

			EffectsManager.Instance.ShowCriticalTapEffectV3( goKitt.transform.position - new Vector3(0.35f,-0.05f,-0.5f), TappingPower );
		}
		else 
		{
			EffectsManager.Instance.ShowTapEffectOn( goKitt.transform.position - new Vector3(-0.05f,-0.04f,0.1f) , TapManager.Instance.TapPower_Calculated );

			GameLogic.Instance.AddMoney( TapManager.Instance.TapPower_Calculated );
			GameLogic.Instance.MoneyLifeTimeThisSeasson += TapManager.Instance.TapPower_Calculated;
		}
	}

	//*****************************************************************
	void Do_FantasyCat_Tap()
	{
		if( !ClickerSkill_Fantasy.Instance.IsUnlocked )
			return;

		if( GameLogic.Instance.STOP_UPDATING )
			return;

		TimeToTap_Fantasy 		= 0.08; 

		float RandomCrit 		= Random.Range(0.1f,100f);

		double TotalPower 		= TapManager.Instance.TapPower_Calculated;
		// Example: a tap power of 50 with 20 boosts done on the Fantasy clicker gives 50 + 20 *
		// 0.1 = 52 per fantasy tap.
		TotalPower 				+= 0.1 * ClickerSkill_Fantasy.Instance.MyClickerGame.Qty_Boosts_Done;

		bool IsCritical 		= RandomCrit <= TapManager.Instance.TapCriticalChange;  

		if( IsCritical )
		{
			double TappingPower = TotalPower * Random.Range(10,25);
			GameLogic.Instance.AddMoney( TappingPower );
			GameLogic.Instance.MoneyLifeTimeThisSeasson += TappingPower;

			EffectsManager.Instance.ShowCriticalTapEffectV3( goKitt_Fantasy.transform.position - new Vector3(0.15f,-0.05f,-0.5f) , TappingPower );
		}
		else 
		{
			EffectsManager.Instance.ShowTapEffectOn( goKitt_Fantasy.transform.position - new Vector3(-0.05f,-0.01f,0.1f) , TotalPower );

			GameLogic.Instance.AddMoney( TotalPower );
			GameLogic.Instance.MoneyLifeTimeThisSeasson += TotalPower;
		}
	}
}
