using UnityEngine;

/// <summary>
/// Pop-up of the masters done. It starts closed.
/// </summary>
public class UI_MastersDone_Popup : UI_ModalWithContainer
{
	public static UI_MastersDone_Popup Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		this.Hide();
	}
}
