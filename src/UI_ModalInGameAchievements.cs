/*
 * Shows one achievement row in the in-game achievements modal and holds the per-achievement
 * progress behind it. OneInGameAchievement stores five levels of targets, rewards and texts. It
 * clamps incoming values at the current target and sets MustCollect, which blocks further progress
 * until Collect advances the level, saves and returns the reward. OneAchievementRow polls its
 * achievement every frame through Check and redraws the text, stars and progress bar. On a collect
 * tap it adds the returned diamonds and spawns one flying diamond per unit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TMPro;

#region ROW


public class OneAchievementRow : MonoBehaviour {

	public TextMeshPro txtTitle;
	public TextMeshPro txtQty;
	public tk2dSprite spAchIcon;
	public tk2dSprite[] spLevelStars;
	public TextMeshPro txtCollectAmount;
	public tk2dUIItem btnCollect;
	public tk2dSlicedSprite spriteBtnCollect;

	public OneInGameAchievement MyAchievement;

	public tk2dUIProgressBar ProgressBar;
	public GameObject container_Incomplete , container_Complete;

	public void Initialize()
	{
	}

	public void Collect(tk2dUIItem Btnitem)
	{
		// Returns before paying or animating anything when no reward is pending.
		if(!  MyAchievement.MustCollect ) return;
		
		// The reward is the one for the level just finished, and it is credited before the effects
		// start.
		int Reward =  MyAchievement.Collect();
		PlayFabDataManager.Instance.AddDiamonds( Reward );
		// Spawns one effect per diamond, so finishing the third level (reward 25) launches 25
		// diamonds from the button toward the total-diamond text.
		for(int i = 0; i < Reward; i++) 
		{
			fxCurvedFlyingDiamond FlyingDiamond = (fxCurvedFlyingDiamond)  Instantiate( EffectsManager.Instance.prefab_FXCurvedFlyingDiamond);   
			FlyingDiamond.transform.localScale *= 0.6f;			
			Vector3 initialPos =   ToolBox.V3CloneFrom(  Btnitem.transform.position  ) - new Vector3(0,0,4);
			Vector3 PozToGo = UI_ModalIngameAchievements.Instance.txtTotalDiamonds.transform.position - new Vector3(0 , 0.1f, 0);
			FlyingDiamond.GoToPos(  PozToGo, initialPos );          
		}
	}


	void Update()
	{
		// Check runs first so MustCollect and IsMaxed are current before the layout below reads
		// them.
		if(! gameObject.activeSelf) return;
		MyAchievement.Check();
		spAchIcon.SetSprite( MyAchievement.IcoImageName );

		//COMPLETED
		if(MyAchievement.LevelAdquired >= 5)
		{
			container_Incomplete.SetActive(false);
			container_Complete.SetActive(true);
			// Disabling the collider is what keeps taps from reaching Collect on a finished
			// achievement.
			btnCollect.gameObject.GetComponent<BoxCollider>().enabled = false; 
			spriteBtnCollect.SetSprite("btnHire_Off");

			// LevelAdquired is at least 5 here, so this shows the last level's text, index 4.
			txtTitle.text = MyAchievement.TextPerLevel[ MyAchievement.LevelAdquired - 1 ] + "   COMPLETED";
			txtQty.text = string.Empty;

			for(int i = 0; i< 5; i++)
			{
				spLevelStars[i].SetSprite(  "AchIco_Star" );
			}
			txtCollectAmount.text = string.Empty;
			ProgressBar.Value = 1f;
		}
		else //NOT COMPLETED
		{
			// In this branch LevelAdquired is 0 to 4, so it always indexes a valid level.
			txtTitle.text =   MyAchievement.TextPerLevel[ MyAchievement.LevelAdquired ];
			txtQty.text =  MyAchievement.GetQtyCurrentString() + " / " + MyAchievement.GetQtyTargetString();

			container_Incomplete.SetActive(true);
			container_Complete.SetActive(false);
			
			if(MyAchievement.MustCollect)
			{
				btnCollect.gameObject.GetComponent<BoxCollider>().enabled = true; 
				spriteBtnCollect.SetSprite("btnPlay_Yellow");
			}
			else
			{
				btnCollect.gameObject.GetComponent<BoxCollider>().enabled = false; 
				spriteBtnCollect.SetSprite("btnHire_Off");
			}

			txtCollectAmount.text =   MyAchievement.RewardPerLevel[ MyAchievement.LevelAdquired ].ToString();

			// Progress is measured within the current tier only. For example, at level 1 with
			// targets 25 and 75 and QtyCurrent 50, the bar shows (50-25)/(75-25) = 0.5.
			double PreviousNecessary = 0;
			if( MyAchievement.LevelAdquired > 0 ) {  PreviousNecessary =  MyAchievement.QtyTargetPerLevel[  MyAchievement.LevelAdquired - 1]   ; }
			double totalNecessary = ( MyAchievement.QtyTargetPerLevel[  MyAchievement.LevelAdquired]  - PreviousNecessary )   ;    
			double RemaindingNecessary = ( MyAchievement.QtyCurrent  - PreviousNecessary)   ;     
			ProgressBar.Value = (float) (RemaindingNecessary / totalNecessary);


			for(int i = 0; i< 5; i++)
			{
				// Stars before LevelAdquired are filled, so two collected levels show two full and
				// three empty stars.
				string IcoName = (i < MyAchievement.LevelAdquired) ? "AchIco_Star" : "AchIco_StarEmpty"; 
				spLevelStars[i].SetSprite(  IcoName );
			}

		}

		   
	}



}

#endregion

public class OneInGameAchievement : MonoBehaviour
{
	public EAchievementType Type;
	public string ID;
	public int[] RewardPerLevel;
	public double[] QtyTargetPerLevel;

	/// <summary>
	/// Count toward the current target; RegisterValue and Check both clamp it to
	/// QtyTargetPerLevel[LevelAdquired].
	/// </summary>
	public double	QtyCurrent;
	public string[] TextPerLevel;
	/// <summary>
	/// Set once the current target is reached. While it is true, RegisterValue ignores new values,
	/// so progress past the target is not kept until Collect runs.
	/// </summary>
	public bool 	MustCollect;
	public bool		TypeIsMoney;
	/// <summary>
	/// Levels collected so far, from 0 to 5; values 0 to 4 index the per-level arrays, and 5 means
	/// complete.
	/// </summary>
	public int		LevelAdquired;
	public bool		NoDecimals;
	public string	IcoImageName;
	public bool		IsMaxed = false;

	public OneInGameAchievement()
	{

	}

	/// <summary>
	/// Keys combine a prefix with ID, so every achievement needs a distinct ID.
	/// </summary>
	public void LoadData()
	{
		QtyCurrent = TotSaver.LoadDouble("AchQtyCurrent_" + ID, true);
		LevelAdquired = TotSaver.LoadInt("AchLevel_" + ID, true);
	}

	public void SaveData()
	{
		TotSaver.SaveDouble("AchQtyCurrent_" + ID, QtyCurrent);
		TotSaver.SaveInt("AchLevel_" + ID, LevelAdquired);
	}

	public void DeleteData()
	{
		TotSaver.DeleteKey("AchQtyCurrent_" + ID);
		TotSaver.DeleteKey("AchLevel_" + ID);
	}

	/// <summary>
	/// Created on first use and reused by both string getters.
	/// </summary>
	Currency MoneyTemp;

	public string GetQtyCurrentString()
	{
		if( TypeIsMoney)
		{
			if( MoneyTemp == null) MoneyTemp = new Currency();
			MoneyTemp.Value = this.QtyCurrent;
			MoneyTemp.Rebase();
			return MoneyTemp.GetString();
		}
		else
		{
			return this.QtyCurrent.ToString();
		}
	}

	public string GetQtyTargetString()
	{
		if( TypeIsMoney)
		{ 
			if( MoneyTemp == null) MoneyTemp = new Currency();
			MoneyTemp.Value =  QtyTargetPerLevel[LevelAdquired];
			MoneyTemp.Rebase();
			return MoneyTemp.GetString();
		}
		else
		{
			return  QtyTargetPerLevel[LevelAdquired].ToString();
		}
	}

	public void AddQty( double Qty)
	{
		// Adds to the stored count and then goes through the same clamping as an absolute value.
		this.RegisterValue( QtyCurrent + Qty);
	}

	/// <summary>
	/// Example with targets 25, 75: at level 0, a value of 30 is clamped to 25 and MustCollect is
	/// set; later values are ignored until Collect moves the level to 1.
	/// </summary>
	public void RegisterValue( double Value )
	{
		if(LevelAdquired >= 5) return;
 

		if(MustCollect) return;

		this.QtyCurrent =  Value;
		if(this.QtyCurrent >= this.QtyTargetPerLevel[this.LevelAdquired] )
		{
			this.QtyCurrent = this.QtyTargetPerLevel[this.LevelAdquired];
			MustCollect = true;
		}

	}

	/// <summary>
	/// Advances one level, refreshes SignalNew, logs the event and saves both this achievement and
	/// the game. It returns the reward of the level just finished, or 0 when nothing is pending or
	/// all levels are done.
	/// </summary>
	public int Collect()
	{
		if(LevelAdquired >= 5) return 0;
		if(! MustCollect) return 0;

		if(this.LevelAdquired >= this.QtyTargetPerLevel.Length) return 0;

		MustCollect = false;
		LevelAdquired++;


		AchievementsManager.Instance.CheckIfSignal();

		Dictionary<string, object> EventData = new Dictionary<string, object>();
		EventData.Add("Type", Type.ToString());
		EventData.Add("Stars", LevelAdquired);
		PlayFabManager.Instance.LogEvent("Achievement_Collected", EventData, false);

		SaveData(); 

		GameLogic.Instance.QuickSaveGame();

		return this.RewardPerLevel[ this.LevelAdquired - 1];
	}


	/// <summary>
	/// Applies the same clamp as RegisterValue without a new value. This lets an achievement whose
	/// loaded or registered count already meets its target become collectable.
	/// </summary>
	public void Check()
	{
		IsMaxed = (   LevelAdquired >= 5);
		if(IsMaxed) return;

		if(this.QtyTargetPerLevel[this.LevelAdquired] <= this.QtyCurrent )
		{
			this.QtyCurrent = this.QtyTargetPerLevel[this.LevelAdquired];
			MustCollect = true;
		}

	}



}
