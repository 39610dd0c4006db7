using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class Dialogues_Player : MonoBehaviour {

	public static Dialogues_Player Instance;
	public GameObject  cont_Globe;
	public TextMeshPro txtDialogue;
	/// <summary>
	/// Full text of the current line; it is split again on '*' at each step.
	/// </summary>
	string Current_Text_Showing;
	/// <summary>
	/// When Steps_Done reaches this total, the next tap or step timer closes the bubble.
	/// </summary>
	int Current_Text_Steps_Total;
	int Current_Text_Steps_Done;


	void Awake(){
		Instance = this;
	}

	public void Initialize()
	{
		cont_Globe.SetActive(false);
		Invoke("Show_Random_Text",Random.Range(10,20));

		GlobalEventsDispatcher.Instance.OnPlayerLevelUp +=OnPlayer_LevelUp;
		GlobalEventsDispatcher.Instance.OnPlayer_New_SubLevel +=OnPlayer_SubLevelUp;
		GlobalEventsDispatcher.Instance.On_ClickerDiscovered +=OnClicker_Discovered;
		GlobalEventsDispatcher.Instance.On_ClickerBoostDone +=OnClicker_Boosted;
		GlobalEventsDispatcher.Instance.On_EventFor_SpecialSkil +=OnClicker_SpecialSkill_Event;
	}

	public bool IsShowingText()
	{
		// The bubble's active state is the only busy flag Show_Text checks.
		return cont_Globe.activeSelf;
	}



	public void OnTap_Text()
	{
		// Any tap or step timer postpones the pending random line; it is scheduled again only when
		// the bubble closes.
		CancelInvoke("Show_Random_Text");
		// Once every step has shown, the bubble hides, its reading timer goes, and the next random
		// line comes 30 to 79 seconds later.
		if(Current_Text_Steps_Done>=Current_Text_Steps_Total)
		{
			CancelInvoke("OnTap_Text");
			cont_Globe.SetActive(false); 
			Invoke("Show_Random_Text",Random.Range(30,80));
			return;
		}

		Next_Text_Step();
	}

	public void Show_Text(string Text, float delay =0f)
	{
		if(IsShowingText())
			return;

		cont_Globe.SetActive(true); 
		Current_Text_Showing = Text;
		// A line with no '*' gives one step; "A*B" gives two.
		Current_Text_Steps_Total = Text.Split('*').Length;
		Current_Text_Steps_Done = 0;
		Next_Text_Step();
	}
	
	void Next_Text_Step()
	{ 
		// Trim drops spaces written around the '*' separators.
		txtDialogue.text = Current_Text_Showing.Split('*')[Current_Text_Steps_Done].Trim();
		Current_Text_Steps_Done++;
		
		
		// Reading time is 4 seconds plus 0.1 per character, so a 30-character step stays 7
		// seconds.
		float Seconds = 4 +(txtDialogue.text.Length * 0.1f);
		
		// The earlier step's timer goes, whether a tap or a new line came before it.
		CancelInvoke("OnTap_Text");
		Invoke("OnTap_Text",Seconds);
	}
	
	IEnumerator DelayShowText(float delay =0f)
	{  
		yield return new WaitForSeconds(delay);
	}


	public void OnPlayer_LevelUp(int Level)
	{
	}

	public void OnPlayer_SubLevelUp(double SubLevel)
	{
		string[] Texts = null;

		// Reads the current sub-level from GameLogic rather than from the argument; each hint
		// needs an exact match and no prestiges.
		if( PrestigeManager.Instance.PrestigesQty==0 && GameLogic.Instance.PlayerSubLevel==4 )
			Texts = Dialogues_AllLines.TEXT_GO_REACH_LEVEL2;

		if( PrestigeManager.Instance.PrestigesQty==0 && GameLogic.Instance.PlayerSubLevel==18 )
			Texts = Dialogues_AllLines.TEXT_KEEP_UNLOCKED_CLICKERS;
		
		if(  PrestigeManager.Instance.PrestigesQty ==0 && GameLogic.Instance.PlayerSubLevel ==25)
			Texts  = Dialogues_AllLines.TEXT_BUY_MINIONS_TO_AUTOCOLLECT;
		
		if(  PrestigeManager.Instance.PrestigesQty ==0 && GameLogic.Instance.PlayerSubLevel ==30)
			Texts  = Dialogues_AllLines.TEXT_SUPERTRAINING;
		

		if(Texts==null)
			return;

		string Text =  Texts[Random.Range(0,Texts.Length)];
		Show_Text(Text);
		 
	}
	
	public void OnNext_TimingText()
	{   
	}


	/// <summary>
	/// Hiding the bubble first lets Show_Text replace any line in progress; Next_Text_Step then
	/// cancels the old step timer.
	/// </summary>
	public void OnClicker_Discovered(OneClickerGame clicker)
	{
		cont_Globe.SetActive(false);
		string[] Texts = Dialogues_AllLines.RANDOM_TEXTS_CLICKER_DISCOVERED;
		string Text =  Texts[Random.Range(0,Texts.Length)];
		Text = Text.Replace("#",clicker.ClickerName);
		Show_Text(Text);
	}

	public void OnClicker_Boosted(OneClickerGame clicker,EBOOST_TYPE BoostType)
	{
		// Boost lines stop once the highest level reached passes 3.
		if(GameLogic.Instance.Player_MaxLevelReached>3)
			return;
		cont_Globe.SetActive(false);
		string[] Texts = Dialogues_AllLines.RANDOM_TEXTS_CLICKER_BOOSTED;
		string Text =  Texts[Random.Range(0,Texts.Length)];
		Text = Text.Replace("#",clicker.ClickerName);
		Show_Text(Text);
	}

	public void Show_Random_Text()
	{
		// Below level 3 nothing is shown.
		if(GameLogic.Instance.Player_MaxLevelReached<3) 
			return;

		List<string> FilteredTexts = new List<string>(Dialogues_AllLines.RANDOM_TEXTS);

		if(GameLogic.Instance.Player_MaxLevelReached>=3)
			FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_AFTER_LVL_3);
		if(GameLogic.Instance.Player_MaxLevelReached>4)
			FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_AFTER_LVL_4);
		if(GameLogic.Instance.Player_MaxLevelReached>6)
			FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_AFTER_LVL_6);
		if(GameLogic.Instance.Player_MaxLevelReached>9)
			FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_AFTER_LVL_10);

		// Each matching skin pool is added five times; with the Corgi skin at level 3 the pool
		// holds 9 base lines and 10 skin lines, so a skin line comes up 10 times in 19.
		if(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName=="Corgi")
		{
			for(int i=0;i<5;i++)
				FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_Corgi);
		}
		
		if(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName=="Hongo")
		{
			for(int i=0;i<5;i++)
				FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_Mushy);
		}
		
		if(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName=="Eduardo")
		{
			for(int i=0;i<5;i++)
				FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_Eduardo);
		}
		
		if(SkinsManager.Instance.SelectedSkinContainer.MySkin.ImageName=="Pistolero")
		{
			for(int i=0;i<5;i++)
				FilteredTexts.AddRange(Dialogues_AllLines.RANDOM_TEXTS_Pistolero);
		}


		// The int overload excludes its max, so every index in the pool can be drawn.
		string Text =  FilteredTexts[Random.Range(0,FilteredTexts.Count)];
		Show_Text(Text);
	}
	
	public void OnClicker_SpecialSkill_Event(OneClickerGame clicker)
	{
		// Yields 0 to 9; 0, 1 and 2 skip, so a skill line shows about 7 times in 10.
		int Random_ = Random.Range(0,10);
		if(Random_<3)
			return;

		cont_Globe.SetActive(false);

		
		string[] Texts = null;
		// Only five avatar images have lines; any other leaves Texts null and shows nothing.
		if(clicker.AvatarImage == "Bakery" )
		{
			Texts = Dialogues_AllLines.RANDOM_TEXTS_Skill_PowerCake;
		}else if(clicker.AvatarImage == "Cat" )
		{
			Texts = Dialogues_AllLines.RANDOM_TEXTS_Skill_FortuneCat;
		}else if(clicker.AvatarImage == "Caffeine" )
		{
			Texts = Dialogues_AllLines.RANDOM_TEXTS_Skill_CoffeeCards;
		}else if(clicker.AvatarImage == "Magnate" )
		{
			Texts = Dialogues_AllLines.RANDOM_TEXTS_Skill_FlashSales;
		}else if(clicker.AvatarImage == "Zombie" )
		{
			Texts = Dialogues_AllLines.RANDOM_TEXTS_Skill_ZombiesIncoming;
		}

		if(Texts==null)
			return;

		string Text =  Texts[Random.Range(0,Texts.Length)];
		Text = Text.Replace("#",clicker.ClickerName);
		Show_Text(Text);
	}
}
