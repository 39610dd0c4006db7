/*
 * Tutorial hand marker that bobs like ArrowLeveling and registers itself with TutorialManager when
 * that manager's init event fires; ShowEffect and Hide toggle its container.
 */
using UnityEngine;

public class FXHelpHand : MonoBehaviour {

	public string ID_TUTORIAL;
	Vector3 InitPos;
	public float SpeedY;
	public bool AutoHide;
	 public GameObject Container;
	/// <summary>
	/// Mirrors the container's state so ShowEffect and Hide do nothing when it is already shown or
	/// hidden.
	/// </summary>
	bool IsShowing;
	
	void Start () {
		InitPos = ToolBox.V3CloneFrom(transform.localPosition);
		Container.SetActive(!AutoHide);
		IsShowing = !AutoHide;
		GlobalEventsDispatcher.Instance.On_TutorialManagerInit +=On_TutoralManagerInit;
	}
	
	void On_TutoralManagerInit()
	{
		// Unsubscribing first means the hand is added only once even if the init event fires
		// again.
		GlobalEventsDispatcher.Instance.On_TutorialManagerInit -=On_TutoralManagerInit;
		TutorialManager.Instance.AddHand(this);
	}
	
	
	public void ShowEffect()
	{ 
		if (IsShowing)
			return;
		IsShowing =true;
		Container.SetActive(true);
		 
	}
	
	public void Hide()
	{
		if(!IsShowing)
			return;

		IsShowing = false;
		Container.SetActive(false); 	
	}
 
	
	// Update is called once per frame
	void Update () {
		transform.localPosition +=transform.up * (SpeedY * Time.deltaTime);
		
		if(Vector3.Distance(transform.localPosition,InitPos)>0.2f)
		{
			transform.localPosition = InitPos;	
		}
	}
}
