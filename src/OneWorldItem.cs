/*
 * A world-list entry: each frame while active, it compares the player's max level with
 * Unlock_Level and shows either the world name or the requirement. Clicks reach WorldsManager only
 * when unlocked.
 */
using UnityEngine;

public class OneWorldItem : MonoBehaviour {

	public int Unlock_Level;
	private bool IsUnlocked;
	public TMPro.TextMeshPro txtName;
	public string MyWorldName;
	public GameObject icoSelected;
	public tk2dSlicedSprite spImage;

	public string MyID;


	void Update()
	{
		if (!gameObject.activeSelf) 
		{
			return;
		}

		//Let's check if this world is unlocked
		IsUnlocked = GameLogic.Instance.Player_MaxLevelReached >= Unlock_Level;
		txtName.text = (IsUnlocked)? MyWorldName:"Unlock at\nLevel " + Unlock_Level.ToString();
	}

	public void OnClick()
	{
		// IsUnlocked is set only in Update, so clicks before the first Update are ignored.
		if (!IsUnlocked) 
		{
			return;
		}
		WorldsManager.Instance.SelectWorld (MyID);
	}
}
