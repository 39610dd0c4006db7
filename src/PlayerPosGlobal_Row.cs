using UnityEngine;

// For the Global and the friends positions lists
public class PlayerPosGlobal_Row : MonoBehaviour {

	/// <summary>
	/// Display fields for one player's row in a ranking list.
	/// </summary>
	public tk2dSprite img_PlayerSkin;
	public tk2dSprite img_TeeamAvatar;
	public TMPro.TextMeshPro txt_PosNumber;
	public TMPro.TextMeshPro txt_PlayerName;
	public TMPro.TextMeshPro txt_PlayerPoints;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
