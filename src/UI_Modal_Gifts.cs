using UnityEngine;

/// <summary>
/// Gifts pop-up. It starts closed; the gift boxes themselves open in UI_Inventory_Gifts.
/// </summary>
public class UI_Modal_Gifts : UI_ModalWithContainer
{
	public static UI_Modal_Gifts Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		this.Hide();
	}
}
