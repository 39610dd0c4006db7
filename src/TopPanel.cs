using UnityEngine;

/// <summary>
/// Top bar of the main screen. It shows once GameLogic has loaded everything it displays.
/// </summary>
public class TopPanel : MonoBehaviour
{
	public static TopPanel Instance;

	public GameObject Container;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		Container.SetActive(true);
	}
}
