/*
 * Debug panel that shows the live time multiplier and offers buttons that change game state
 * directly: level up, add one prestige, run a prestige with no team points or cards, and add
 * money.
 */
using TMPro;
using UnityEngine;

public class UI_ModalDebug : UI_PopupModal
{
    public tk2dTextMesh txtTimeSpeed;

    private void Update()
    {
        txtTimeSpeed.text = "TimeSpeed x" + GameLogic.Instance.TimeMultiplier.ToString();
    }

    public void CancelAllNotifications()
    {
    }

    public void PlayerLevelUp()
    {
        GameLogic.Instance.LevelUp();
    }

    public void PrestigePlusOne()
    {
        PrestigeManager.Instance.PrestigesQty += 1;
    }

    public void DoPrestige()
    {
        GameLogic.Instance.Prestige(PrestigeManager.Instance.CalculateNewPrestigeMultiplier(false), 0, 0, 0);
    }

    public void Do_MoneyX10()
    {
        // Adds ten times the current money on top of it, so 100 becomes 1100.
        GameLogic.Instance.AddMoney(GameLogic.Instance.CurrentMoney * 10);
    }
}
