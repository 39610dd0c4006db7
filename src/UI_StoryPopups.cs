using UnityEngine;

/// <summary>
/// Story pop-ups, one for each max level that has a chapter: StoryByLevel[0] is level 1, the start
/// of the story, and a null entry means that level has none. Closing a chapter dispatches
/// On_StoryPopUpClosed, which continues the first-run chain of a new player.
/// </summary>
public class UI_StoryPopups : MonoBehaviour
{
	public static UI_StoryPopups Instance;

	public GameObject Container;
	public GameObject[] StoryByLevel;
	// Inside Container.
	public tk2dUIItem btn_CloseStory;

	void Awake()
	{
		Instance = this;

		btn_CloseStory.sendMessageTarget = gameObject;
		btn_CloseStory.SendMessageOnClickMethodName = "OnClick_Close";

		Container.SetActive(false);
	}

	/// <summary>
	/// Shows the chapter of the max level reached after Delay seconds, so a level-up effect can
	/// play first.
	/// </summary>
	public void Show_Corresponding(float Delay)
	{
		Invoke("Show_Now", Delay);
	}

	void Show_Now()
	{
		int Index = GameLogic.Instance.Player_MaxLevelReached - 1;
		if (Index < 0 || Index >= StoryByLevel.Length || null == StoryByLevel[Index])
			return;

		for (int i = 0; i < StoryByLevel.Length; i++)
		{
			if (null != StoryByLevel[i])
				StoryByLevel[i].SetActive(i == Index);
		}
		Container.SetActive(true);
	}

	public void OnClick_Close()
	{
		Container.SetActive(false);
		GlobalEventsDispatcher.Instance.Dispatch_StoryPopUp_Closed();
	}
}
