/*
 * On click, unlocks the first minion of every clicker game in GameLogic. Each clicker needs at
 * least one minion.
 */
using UnityEngine;

public class btnBuyOneMinionEach : MonoBehaviour
{
	void Start () {
		
	}
	
	public void OnClick ()
    {
        foreach(OneClickerGame ck in GameLogic.Instance.AllClickers)
        {
            ck.AllMinions[0].Unlock();
        }
    }

}
