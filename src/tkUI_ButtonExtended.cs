using UnityEngine;

//-----------------------------------------
//     Button on top of a tk2dUIItem
//-----------------------------------------
// Interactable turns the tk2dUIItem and the collider of this object off and on, so a button that
// is not interactable takes no taps.
public class tkUI_ButtonExtended : MonoBehaviour
{
	tk2dUIItem UIItem;
	Collider Coll;
	bool _Interactable = true;

	public bool Interactable
	{
		get{ return _Interactable; }
		set
		{
			_Interactable = value;

			// Taken on first use: other objects may set this before Awake ran here.
			if( null == UIItem )
			{
				UIItem = GetComponent<tk2dUIItem>();
				Coll = GetComponent<Collider>();
			}

			if( null != UIItem )
				UIItem.enabled = value;
			if( null != Coll )
				Coll.enabled = value;
		}
	}
}
