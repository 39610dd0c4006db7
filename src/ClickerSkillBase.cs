/*
 * A base for one clicker's special skill. Initialize binds it to its OneClickerGame, copies that
 * game's ID and loads the unlock flag saved under "SkillUnlocked" + ID. If the skill is unlocked,
 * it calls the virtual StartWorking hook and then sets Inited. Unlock saves the flag under the
 * same key.
 */
using UnityEngine;

public class ClickerSkillBase : MonoBehaviour
{
    public string ID;
    public OneClickerGame MyClickerGame;
    public bool IsUnlocked;
    protected bool Inited;

    public string txtRequirementDescription;

    public virtual void DoWhenClickerDiscovered()
    {

    }

    public void Initialize(OneClickerGame _Clicker)
    {
        MyClickerGame = _Clicker;
        ID = MyClickerGame.ID;
        LoadUnlocked();

        if (IsUnlocked)
        {
            StartWorking();
        }

        Inited = true;
    }

    public void LoadUnlocked()
    {
        IsUnlocked = TotSaver.LoadBoolean("SkillUnlocked" + ID, true, false);
    }

    public virtual void Unlock()
    {
        TotSaver.SaveBoolean("SkillUnlocked" + ID, true);
        IsUnlocked = true;
    }

    public virtual void StartWorking()
    {

    }
}
