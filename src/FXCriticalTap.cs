/*
 * Shows a floating critical-tap amount. Show formats the value through Currency and schedules
 * destruction after 0.8 s. Meanwhile FixedUpdate moves the text up 1.3 units per second and lowers
 * its alpha by 1 per second, so a fully opaque label is at about 0.2 alpha when destroyed.
 */
using UnityEngine;
using TMPro;

public class FXCriticalTap : MonoBehaviour
{

    public TextMeshPro txtQty;
    float TextAlpha;
    public bool bIsTapBase = false;

    public void Show(double CriticalValue)
    {
        Invoke("KillMe", 0.8f);
        Currency C = new Currency();
        C.Value = CriticalValue;
        C.Rebase();
        txtQty.text = C.GetString();
        TextAlpha = 255;
    }

    void KillMe()
    {
        Destroy(gameObject);
    }

    void FixedUpdate()
    {
        txtQty.transform.position += new Vector3(0, 1.3f * Time.deltaTime, 0);
        txtQty.color = new Color(txtQty.color.r, txtQty.color.g, txtQty.color.b, txtQty.color.a - Time.deltaTime * 1);
    }
}
