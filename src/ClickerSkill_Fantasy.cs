/*
 * Unlocks by counting Fortune Cat invocations. It listens for special-skill events and counts only
 * those dispatched for the clicker whose AvatarImage is "Cat", while its own clicker is owned and
 * the skill is still locked. The remaining count is saved under "FantKitsNeeded". At zero it
 * unlocks and shows the skill popup, and Update shows the remaining count.
 */
using UnityEngine;

public class ClickerSkill_Fantasy : ClickerSkillBase
{
    int CatsCollected_ToUnlock = 0;

    public static ClickerSkill_Fantasy Instance;

    public static int KITTS_COLLECT_NEEDED_TO_UNLOCK = 10;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Defaults to 10 when nothing is saved. Example: after 3 counted events, 7 is saved and
        // shown.
        CatsCollected_ToUnlock = TotSaver.LoadInt("FantKitsNeeded", true, KITTS_COLLECT_NEEDED_TO_UNLOCK);
        GlobalEventsDispatcher.Instance.On_EventFor_SpecialSkil += OnFortuneCat_Tapped;
    }

    void OnFortuneCat_Tapped(OneClickerGame clickerDispatched)
    {
        if (clickerDispatched.AvatarImage != "Cat")
        {
            return;
        }
        if (MyClickerGame.LevelOwned < 1)
        {
            return;
        }


        if(IsUnlocked)
        {
            return;
        }

        CatsCollected_ToUnlock--;
        TotSaver.SaveInt("FantKitsNeeded", CatsCollected_ToUnlock);
        // Uses <= so a saved count already at or below zero still unlocks on the next event.
        if (CatsCollected_ToUnlock <= 0)
        {
            Unlock();
            ClickerSkillsManager.Instance.ShowSkillInfoPopUp(MyClickerGame, true);
        }
    }

    private void UpdateMyClickerDataBar()
    {
        if (IsUnlocked)
        {
            MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName + " LEARNED";
        }
        else
        {
            MyClickerGame.txt_SpecialSkillInfo.text = "Invoke "+CatsCollected_ToUnlock.ToString()+" FortuneCats to Unlock";
        }
    }

    void Update()
    {
        if (!Inited)
        {
            return;
        }

        UpdateMyClickerDataBar();
    }
}
