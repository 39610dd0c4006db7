/*
 * Spawns pooled tap effects at touch points. Awake sets the shared Instance, creates three named
 * pools and makes 200 spawn calls of each effect at a point far off screen. After that, the Show
 * methods turn a screen touch into a world point and spawn from the matching pool. Every Show call
 * relies on Camera.main, its prefab field and a pool that Awake creates.
 */
using PathologicalGames;
using UnityEngine;

public class EffectsManager : MonoBehaviour {

	public static EffectsManager Instance;
    public GameObject Prefab_TapSparks;
    public FXCriticalTap Prefab_TapCriticalFX;
    public FXCriticalTap Prefab_TapCriticalFXSmall;
    public GameObject prefab_FX_TapPowSeagull;
    public fxCurvedFlyingDiamond prefab_FXCurvedFlyingDiamond;

    void Awake()
    {
        Instance = this;
        PoolManager.Pools.Create("FXTapCommon");
        PoolManager.Pools.Create("FXTapCritial");
        PoolManager.Pools.Create("FXTapCritialSmall");

        // A screen point of -20000 lies far outside any view, so the warm-up spawns are not seen.
        Vector3 TouchDummyV3 = new Vector3(-20000, -20000, 0);
        Vector2 TouchDummyV2 = new Vector2(-20000, -20000);

        for (int i = 0; i < 200; i++)
        {
            // The Vector2 widens to the Vector3 parameter with z 0.
            ShowTapEffectOn(TouchDummyV2, 1, true);
            ShowCriticalTapEffectV3(TouchDummyV3, 1);
            ShowCriticalTapEffect(TouchDummyV3, 1);
            
        }
    }

    public void ShowCriticalTapEffectV3(Vector3 Position, double PowerMoney)
    {
        Vector3 EffectPos = Position;
        EffectPos = Camera.main.ScreenToWorldPoint(EffectPos);

        FXCriticalTap InstFX = PoolManager.Pools["FXTapCritialSmall"].Spawn(Prefab_TapCriticalFXSmall.transform).GetComponent<FXCriticalTap>();
        InstFX.transform.position = Position;
        InstFX.Show(PowerMoney);
    }

    public void ShowCriticalTapEffect(Vector2 TouchPos, double PowerMoney)
    {
        Vector3 EffectPos = new Vector3(TouchPos.x, TouchPos.y, 0);
        EffectPos = Camera.main.ScreenToWorldPoint(EffectPos);
        // Screen z 0 maps onto the camera's own plane, so 5 is added along z. For example, a
        // camera at z -10 gives an effect at z -5.
        EffectPos.z += 5;

        FXCriticalTap InstFX = PoolManager.Pools["FXTapCritial"].Spawn(Prefab_TapCriticalFX.transform).GetComponent<FXCriticalTap>();
        InstFX.transform.position = EffectPos;
        InstFX.Show(PowerMoney);
    }

    public void ShowTapEffectOn(Vector3 TouchPos, double ValueToShow, bool IsCameraPos = true, float FontSize = 19.1f)
    {
        // When IsCameraPos is false, TouchPos is used as a world position and is not converted.
        Vector3 EffectPos = new Vector3(TouchPos.x, TouchPos.y, TouchPos.z);
        if (IsCameraPos)
        {
            EffectPos = Camera.main.ScreenToWorldPoint(EffectPos);
            EffectPos.z += 5;
        }
        // While the hold power-up is on, the effect is raised 0.4 world units.
        if (TapManager.Instance.PowerUp_Holding_Enabled)
        {
            EffectPos.y += 0.4f;
        }

        TapZap insFx = PoolManager.Pools["FXTapCommon"].Spawn(Prefab_TapSparks.transform).GetComponent<TapZap>();
        insFx.Init(EffectPos, ValueToShow, FontSize);
    }

    ////////////////////////////////////////////////////////////////////////////
}
