using UnityEngine;
using System.Collections;

/// <summary>
/// Zombies perk: unlocked by buying one level, then a wave of walking zombies crosses the screen
/// every so often; each one pays when tapped (Zombie_WalkingZombie), times the skill multiplier.
/// </summary>
public class ClickerSkill_Zombie : ClickerSkillBase
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static ClickerSkill_Zombie Instance;
	void Awake() 
	{
		Instance = this;

		CurrentSkillMultiplier = 1;
		bIsWaveOn = false;
		// Large value keeps a wave from starting before StartWorking sets a real timer.
		dTimeToWave = 65465465;
	}
	#endregion 

	public static int QTY_ZOMBIES_PER_WAVE_BASE = 3;
	public static float SECONDS_BETWEEN_ZOMBIES = 0.8f;

	/// <summary>
	/// Kept inactive; each zombie is a clone of it.
	/// </summary>
	public Zombie_WalkingZombie prefabWalkingZombie;
	/// <summary>
	/// Zombies start here and walk right until they leave the screen.
	/// </summary>
	public Transform t_SpawnPoint;

	/// <summary>
	/// 1, or 2 once the clicker's skill booster is done; read by each zombie when tapped.
	/// </summary>
	public double CurrentSkillMultiplier = 1;

	public bool bIsWaveOn = false;
	public double dTimeToWave = 0;

	//*****************************************************************
	public override void StartWorking()
	{
		base.StartWorking();

		bIsWaveOn = false;

		dTimeToWave = Random.Range(40f,80f);
	}

	//*****************************************************************
	/// <summary>
	/// One wave: 3 zombies, one more every 2 boosts of the clicker, spaced in time.
	/// </summary>
	public IEnumerator ZombiesWave()
	{
		bIsWaveOn = true;

		GlobalEventsDispatcher.Instance.Dispatch_EventFor_SpecialSkill(MyClickerGame);
		SoundManager.Instance.PlaySound( SoundManager.Instance.clip_ZombieSiren , 0.6f );

		int QtyZombies = QTY_ZOMBIES_PER_WAVE_BASE + ( MyClickerGame.Qty_Boosts_Done / 2 );
		for( int i = 0; i < QtyZombies; i++ )
		{
			SpawnZombie();
			yield return new WaitForSeconds( SECONDS_BETWEEN_ZOMBIES );
		}

		SoundManager.Instance.PlaySound( SoundManager.Instance.clip_ZombieBrains , 0.6f );

		bIsWaveOn = false;
		dTimeToWave = Random.Range(40f,80f);
	}

	void SpawnZombie()
	{
		// A small random height keeps the zombies of one wave from walking on the same line.
		Vector3 Pos = t_SpawnPoint.position + new Vector3( 0 , Random.Range(-0.3f,0.3f) , 0 );

		Zombie_WalkingZombie Zombie = (Zombie_WalkingZombie)Instantiate( prefabWalkingZombie , Pos , Quaternion.identity );
		Zombie.gameObject.SetActive( true );
	}

	//*****************************************************************
	void UpdateMyClickerDataBar()
	{
		if( IsUnlocked )
			MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
		else 
		{
			txtRequirementDescription = "Buy one to Learn Skill";
			MyClickerGame.txt_SpecialSkillInfo.text = txtRequirementDescription;

			if( MyClickerGame.LevelOwned > 0 )
			{
				Unlock();
				StartWorking();
				ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame,true);
			}
		}
	}

	//*******************************************************
	void Update () 
	{
		if( !Inited )
			return;

		UpdateMyClickerDataBar();

		if( !IsUnlocked )
			return;

		CurrentSkillMultiplier = ClickersBoost_Data.Instance.GetCurrent_Skill_Multiplier(MyClickerGame);

		if( !bIsWaveOn )
		{
			dTimeToWave -= Time.deltaTime;

			if( dTimeToWave < 0 )
				StartCoroutine( ZombiesWave() );
		}
	}
}
