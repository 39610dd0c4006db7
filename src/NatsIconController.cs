/*
 * Slides a side icon in once the player's highest reached level is 4 or more, and animates it
 * while any buff counted at the current level tier has run out. Start loads the enabled flag from
 * PlayerPrefs with 1 as the default and records the resting local position. Update calls
 * CallNatsIn whenever Showing is false, then checks one, two or three buff timers from GameLogic's
 * reward manager depending on level. CallNatsIn and CallNatsOut move the icon between the resting
 * x and 2 units left of it, switching the collider along with it.
 */
using UnityEngine;

public class NatsIconController : MonoBehaviour
{
	public static NatsIconController Instance;

	// Control vars
	public bool NatsEnabled;

	// Control vars
	private Vector3 InitialPosition;
	private bool Showing;

	// Refs
	private BoxCollider Coll;
	public tk2dSpriteAnimator anim_Nats_ico;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		NatsEnabled = PlayerPrefs.GetInt( "NatsEnabled", 1 ) == 1;

		InitialPosition = ToolBox.V3CloneFrom( gameObject.transform.localPosition );
		Showing = false;

		// Ref
		Coll = gameObject.GetComponent<BoxCollider>();
	}

	public void CallNatsOut()
	{
		// Sliding out only while shown keeps a repeated call from restarting the tween.
		if( false == Showing ) return;
		Coll.enabled = false;
		Showing = false;

		// Tween
		iTween.MoveTo( gameObject,
		iTween.Hash(
		"islocal", true,
		"x", InitialPosition.x,
		"easetype", iTween.EaseType.easeInExpo ) );
	}

	public void CallNatsIn()
	{
		if( false == NatsEnabled ) return;
		Showing = true;
		Coll.enabled = true;

		// Tween
		iTween.MoveTo( gameObject,
		iTween.Hash(
		"islocal", true,
		"x", InitialPosition.x - 2f,
		"easetype", iTween.EaseType.easeInExpo ) );
	}
	
	// Update is called once per frame
	void Update()
	{
		if( ! NatsEnabled ) return;

		if( GameLogic.Instance.Player_MaxLevelReached < 4 ) return;

		if( false == Showing )
		{
			CallNatsIn();

			return;
		}

		// Below level 8 only the profit buff counts, 8 to 12 adds the time buff, and 13 and up
		// adds the costs buff; at level 10 with a profit time of 0 the animation plays.
		if( GameLogic.Instance.Player_MaxLevelReached < 8 )
		{
			if( GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime <= 0 )
			{
				anim_Nats_ico.Play();
			}
			else
			{
				if( anim_Nats_ico.IsPlaying( "san_RightIcon" ) )
				{
					// Stop
					anim_Nats_ico.SetFrame( 0 );
					anim_Nats_ico.Stop();
				}
			}
		}
		else if( GameLogic.Instance.Player_MaxLevelReached < 13 )
		{
			if( GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime <= 0 ||
			    GameLogic.Instance.ManagerRewards.NatsBuff_Time_RemainingTime <= 0 )
			{
				// Play
				anim_Nats_ico.Play();
			}
			else
			{
				if( anim_Nats_ico.IsPlaying( "san_RightIcon" ) )
				{
					// Stop
					anim_Nats_ico.SetFrame( 0 );
					anim_Nats_ico.Stop();
				}
			}
		}
		else
		{
			if( GameLogic.Instance.ManagerRewards.NatsBuff_Profit_RemainingTime <= 0 ||
			    GameLogic.Instance.ManagerRewards.NatsBuff_Time_RemainingTime <= 0 ||
			    GameLogic.Instance.ManagerRewards.NatsBuff_Costs_RemainingTime <= 0 )
			{
				// Play
				anim_Nats_ico.Play();
			}
			else
			{
				if( anim_Nats_ico.IsPlaying( "san_RightIcon" ) )
				{
					// Stop
					anim_Nats_ico.SetFrame( 0 );
					anim_Nats_ico.Stop();
				}
			}
		}
	}
}
