/*
 * Drives one phone sprite, tied to a clicker game by the ID in its object name, and shows that
 * clicker's state each frame. It is hidden when the clicker's level is 0, off with no active
 * minions and no pending collect, ringing and tappable while a collect is pending, and lit with a
 * fire effect otherwise. Awake caches components and routes tk2d clicks to OnClick. Initialize
 * must then link the clicker, since Update does nothing while MyClicker is null. A tap collects
 * through the clicker and stops the ringing vibration.
 */
using UnityEngine;

public class OneFloatingPhone : MonoBehaviour
{
    [HideInInspector]
    public string ID;
    [HideInInspector]
    public OneClickerGame MyClicker;

    // Refs.
    private MeshRenderer Renderer;
    public tk2dSprite MySprite;
    public GameObject PowerFireEffect;
    public ParticleSystem ParticlesPowerFire;
    public GameObject SignalCollect;
    private BoxCollider MyCollider;

    // Control vars.
    [HideInInspector] public bool IsVibratingTapCollect;
    [HideInInspector] public bool IsPowerVibration;
    public int PowerOfVibration;

    // Internal
    private tk2dUIItem MyUIItem;

    public EffectPhoneCollect FXPhoneCollect;

    /// <summary>
    /// The ID is the second '_'-separated part of the object name, so "X_5" gives "5"; a name with
    /// no '_' makes the [1] index throw IndexOutOfRangeException.
    /// </summary>
    void Awake()
    {
        // Self.
        Renderer = gameObject.GetComponent<MeshRenderer>();
        // Retrieve ID.
        ID = gameObject.name.Split( new char[] { '_' } )[1];

        MySprite = gameObject.GetComponent<tk2dSprite>();

        // Refs.
        ParticlesPowerFire = PowerFireEffect.GetComponent<ParticleSystem>();
        ParticlesPowerFire.scalingMode = ParticleSystemScalingMode.Local;

        MyUIItem = gameObject.GetComponent<tk2dUIItem>();
        MyUIItem.sendMessageTarget = gameObject;
        MyUIItem.SendMessageOnClickMethodName = "OnClick";

        MyCollider = gameObject.GetComponent<BoxCollider>();
    }

    public void Initialize()
    {
        MyClicker = GameLogic.Instance.AllClickersByID[ID];
        // The back-link gives the clicker a reference to this phone.
        MyClicker.FloatingPhone = this;
    }

    // Update is called once per frame
    void Update()
    {
        if( null == MyClicker ) return;

        // The collider is turned off every frame and turned back on only in the must-tap branch,
        // so taps reach OnClick only while a collect is pending.
        MyCollider.enabled = false;

        if( MyClicker.LevelOwned == 0 )
        {
            // Disable
            ToolBox.GameObject_SetActive( PowerFireEffect, false );
            Renderer.enabled = false;
            StopVibration();
            SignalCollect.SetActive( false );
            ToolBox.GameObject_Disable( FXPhoneCollect.gameObject );
            return;
        }

        // Enable if locked
        if( false == Renderer.enabled )
        {
            Renderer.enabled = true;
        }

        if( MyClicker.ActiveMinions.Count == 0 &&
            false == MyClicker.MustTapCollect )
        {
            MySprite.SetSprite( "Phone_" + MyClicker.AvatarImage + "Off" );
            SignalCollect.SetActive( false );

            ToolBox.GameObject_SetActive( PowerFireEffect, false );

            StopVibration();
            return;
        }

        // Check if must tap and collect profit
        if( MyClicker.MustTapCollect )
        {
            MyCollider.enabled = true;

            MySprite.SetSprite( "Phone_" + MyClicker.AvatarImage + "On" );
            PowerFireEffect.SetActive( false );

            StartVibration();

            SignalCollect.SetActive( true );
            ToolBox.GameObject_Enable( FXPhoneCollect.gameObject );
        }
        else
        {
            // Optimization
            ToolBox.GameObject_SetActive( PowerFireEffect, true && ! UI_Manager.MINIGAME_OPENED );
            MySprite.SetSprite( "Phone_" + MyClicker.AvatarImage + "On" );
            PowerFireEffect.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );

            if( MyClicker.IsAscended )
            {
                MySprite.SetSprite( "Phone_" + MyClicker.AvatarImage + "On_Gold" );
                PowerFireEffect.transform.localScale = new Vector3( 0.75f, 0.75f, 0.5f );
            }

            SignalCollect.SetActive( false );

            // The looping rotation shake starts only once; nothing in this class clears
            // IsPowerVibration, so later frames skip it.
            if( false == IsPowerVibration )
            {
                // Tween
                IsPowerVibration = true;
                iTween.ShakeRotation( gameObject,
                                      iTween.Hash(
                                          "z", 1,
                                          "time", 4500,
                                          "looptype", iTween.LoopType.loop ) );
            }
        }
    }

    public void StartVibration()
    {
        // The flag keeps repeated frames from stacking InvokeRepeating calls; Vibrate runs at once
        // and then every 5 s until StopVibration cancels it.
        if( IsVibratingTapCollect ) return;

        // Vibration on
        IsVibratingTapCollect = true;

        float time = 5;
        InvokeRepeating( "Vibrate", 0, time );
    }

    public void StopVibration()
    {
        if( ! IsVibratingTapCollect ) return;

        // Vibration off
        IsVibratingTapCollect = false;
        CancelInvoke( "Vibrate" );
    }

    public void Vibrate()
    {
        iTween.ShakeRotation( gameObject,
                              iTween.Hash(
                                  "z", 15,
                                  "time", 0.8f ) );
    }

    public void OnClick()
    {
        if( null == MyClicker ) return;
        if( ! MyClicker.MustTapCollect ) return;

        // The earned amount is written into the effect's text before Collect is called.
        FXPhoneCollect.txtQtyEarned.text = MyClicker.ForPrint_Profit.GetString( true );

        // Collect
        FXPhoneCollect.CollectEffect();
        MyClicker.Collect();

        StopVibration();
    }

    public enum EState
    {
        INVISIBLE,
        OFF,
        ON_WAITING,
        POWERED,
    }
}
