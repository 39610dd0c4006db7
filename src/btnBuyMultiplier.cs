/*
 * A button that cycles the buy multiplier index through 0–3, which reads as xMAX, x1, x10 and
 * x100. It saves the index in player prefs and passes it to GameLogic.
 */
using UnityEngine;

public class btnBuyMultiplier : MonoBehaviour {
    public TMPro.TextMeshPro QtyText;
    private int Qty;

    void Start()
    {
        // Init
        this.Qty = TotPlayerPref.GetInt("BuyMultiplier", 1); // Load from Pref
        string Txt = "x";
        // A stored index outside 0–3 matches no case and leaves the label as plain "x".
        switch (this.Qty)
        {
            case 0: Txt += "MAX"; break;
            case 1: Txt += "1"; break;
            case 2: Txt += "10"; break;
            case 3: Txt += "100"; break;
        }
        this.QtyText.text = Txt;

        // The loaded value reaches GameLogic only when the initialized event fires; the handler
        // then detaches so this happens once.
        GlobalEventsDispatcher.Instance.On_GameLogicInitialized += this.OnGameLogicInit;
    }

    void OnGameLogicInit()
    {
        GlobalEventsDispatcher.Instance.On_GameLogicInitialized -= this.OnGameLogicInit;
        GameLogic.Instance.BuyMultiplier = this.Qty;
    }

    public void OnClick()
    {
        // Increase
        this.Qty++;
        // Wraps after the last step, so x100 is followed by xMAX.
        if (this.Qty > 3) this.Qty = 0;
        TotPlayerPref.SetInt("BuyMultiplier", this.Qty);

        // Parse
        string Txt = "x";
        switch (this.Qty)
        {
            case 0: Txt += "MAX"; break;
            case 1: Txt += "1"; break;
            case 2: Txt += "10"; break;
            case 3: Txt += "100"; break;
        }
        this.QtyText.text = Txt;
        GameLogic.Instance.BuyMultiplier = this.Qty;
	}
} // class end
