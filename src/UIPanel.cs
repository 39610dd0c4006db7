using UnityEngine;

/// <summary>
/// Base of the bottom panels. The panel's own object stays active so its Update keeps running;
/// only Container, which holds everything the panel shows, is switched on and off.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public GameObject Container;

	// A panel that declares its own Start must call MasterStart itself (see UIPanel_Player).
	void Start()
	{
		MasterStart();
	}

	/// <summary>
	/// Every panel starts closed.
	/// </summary>
	public void MasterStart()
	{
		Container.SetActive(false);
	}

	public virtual void Show(bool WithTween = true)
	{
		Container.SetActive(true);

		if (WithTween)
			ToolBox.TweenLocalScale_XY_PopUps(Container, .5f);
	}

	/// <summary>
	/// Closes the panel and its children. When it was the open panel, UI_Manager goes back to no
	/// panel, so its tab opens it again on the next click.
	/// </summary>
	public virtual void Hide()
	{
		Container.SetActive(false);

		if (UI_Manager.Instance.CurrentPanel == this)
		{
			UI_Manager.Instance.CurrentPanelType = EPanelType.NONE;
			UI_Manager.Instance.CurrentPanel = null;
		}
	}
}
