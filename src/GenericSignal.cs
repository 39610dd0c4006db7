/*
 * Each signal puts itself in a shared static map keyed by its type when it starts, then hides its
 * mesh renderer, so code can fetch a signal by type and call Show or Hide.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenericSignal : MonoBehaviour
{

	public static Dictionary<TYPE, GenericSignal> AllGameSignal; // Always static for all

	public enum TYPE
	{
		PANEL_PLAYER,
		PANEL_MINIONS,
		PANEL_CARDS,
		PANEL_MINIGAMES,
		PANEL_PERKS,
		PRESTIGE_ENABLED_ON_PLAYER,
		OVER_PLAYER_AVATAR_IN_CANVAS,
		NEW_SKIN_OVER_PLAYERTAB,
		OVER_OPTIONS_ICO,
		SIGNAL_NEW_PRESTIGE
	}
	public TYPE MyType;
	MeshRenderer Rend;

	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
		if (AllGameSignal == null)
			AllGameSignal = new Dictionary<TYPE, GenericSignal>();

		if (!AllGameSignal.ContainsKey(this.MyType)) {
			AllGameSignal.Add (MyType, this);
		} else {
			// If another signal with this type is already registered, it is replaced, so the map
			// holds the last one to start.
			AllGameSignal [MyType] = this;
		}
	
		Rend = this.GetComponent<MeshRenderer>();
		this.Hide ();
	}

	//--------------------------------------------------------------------------

	public void Show()
	{
		// Rend is set only in Start, so calling Show or Hide before then fails.
		Rend.enabled = true;
	}

	//--------------------------------------------------------------------------

	public void Hide()
	{
		Rend.enabled = false;
	}
}
