/*
 * Floating label for a bounty reward. Go formats Value through Currency, sets the icon by MyType
 * and schedules destruction after 0.8 seconds, while FixedUpdate lifts it 0.6 units per second.
 */
using UnityEngine;
using TMPro;
using System;

public class TapEffect_DiamondsGot : MonoBehaviour
{

    public TextMeshPro txtQty;
    public tk2dSprite SpIcon;
    public bool ShowDecimal;

    public double Value;

    public enum Type { DIAMONDS, MONEY, MISTERYBOX }
    public Type MyType;

	void Start () 
    {
        

	}
	
    public void Go()
    {
        Invoke("KillMe", 0.8f);

        Currency c = new Currency();
        c.Value = Value;
        c.Rebase();

        switch (MyType)
        {
            case Type.DIAMONDS:
                SpIcon.SetSprite("Bounty_Diamond");
                ShowDecimal = false;
                break;

            case Type.MONEY:
                SpIcon.SetSprite("Bounty_Money");
                ShowDecimal = true;
                break;
        }

        // GetString receives the inverse of ShowDecimal: true for diamonds, false for money.
        // MISTERYBOX leaves both the icon and ShowDecimal as set in the inspector.
        txtQty.text = c.GetString(!ShowDecimal);
    }

    void KillMe()
    {
        Destroy(this.gameObject);
    }

	void FixedUpdate () 
    {
        transform.position += new Vector3(0, 0.6f * Time.deltaTime, 0);
	}
}
