using UnityEngine;

/// <summary>
/// Facebook: only brought up at start so the waiting start can go on; the login, share and like
/// flows are not part of this build.
/// </summary>
public class FBManager : MonoBehaviour
{
	#region SINGLETON ///////////////////////////////////////////////////////
	public static FBManager Instance;
	void Awake()
	{
		Instance = this;
		Inited = false;
	}
	#endregion

	public bool Inited;

	//*****************************************************************
	/// <summary>
	/// Safe to call twice: once inited it does nothing.
	/// </summary>
	public void Initialize()
	{
		if (Inited)
		{
			return;
		}

		Debug.Log("FBManager: Inited");
		Inited = true;
	}
}
