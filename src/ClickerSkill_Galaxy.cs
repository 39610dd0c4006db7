/*
 * Once Initialize has run, it rewrites its clicker's skill text every frame: "<name> LEARNED" if
 * unlocked, otherwise "Coming Soon". It adds no unlock trigger of its own.
 */
using UnityEngine;

public class ClickerSkill_Galaxy : ClickerSkillBase
{
    public static ClickerSkill_Galaxy Instance;
    void Awake()
    {
        Instance = this;
    }

    private void UpdateMyClickerDataBar()
    {
        if (IsUnlocked)
        {
            MyClickerGame.txt_SpecialSkillInfo.text = MyClickerGame.SpecialSkillName+" LEARNED";
        }
        else
        {
            MyClickerGame.txt_SpecialSkillInfo.text = "Coming Soon";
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
