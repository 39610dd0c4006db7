using TMPro;
using UnityEngine;

/// <summary>
/// One boost milestone line of the clicker details: its text, its icon and the check shown once
/// the boost is done. UI_ModalClickerDetails fills it.
/// </summary>
public class One_ClickerBoost_Line : MonoBehaviour
{
	public TextMeshPro txt_BoostDescription;
	public tk2dSprite ico_Boost;
	public tk2dSprite ico_Check;
}
