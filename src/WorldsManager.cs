using UnityEngine;

/// <summary>
/// The worlds the player can pick (OneWorldItem). Keeps the selected one, saved, and marks it in
/// the list.
/// </summary>
public class WorldsManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static WorldsManager Instance;
	void Awake()
	{
		Instance = this;
	}
	#endregion

	public static string DEFAULT_WORLD_ID = "1";

	public OneWorldItem[] AllWorlds;
	public string SelectedWorldID;

	//*****************************************************************
	public void Initialize()
	{
		SelectedWorldID = TotSaver.LoadString("SelectedWorld", true, DEFAULT_WORLD_ID);
		UpdateSelectedIcons();
	}

	/// <summary>
	/// OneWorldItem calls it only for unlocked worlds.
	/// </summary>
	public void SelectWorld(string WorldID)
	{
		SelectedWorldID = WorldID;
		TotSaver.SaveString("SelectedWorld", SelectedWorldID);
		UpdateSelectedIcons();
	}

	void UpdateSelectedIcons()
	{
		foreach (OneWorldItem World in AllWorlds)
		{
			World.icoSelected.SetActive(World.MyID == SelectedWorldID);
		}
	}
}
