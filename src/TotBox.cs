using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------
//     Scene helpers (one in the scene)
//-----------------------------------------
public class TotBox : MonoBehaviour
{
	public static TotBox Instance;

	void Awake()
	{
		Instance = this;
	}

	// Puts the list in a random order (Fisher-Yates).
	public void Shuffle<T>( ref List<T> list )
	{
		for( int i = list.Count - 1; i > 0; i-- )
		{
			int j = Random.Range( 0, i + 1 );
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}
}
