using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Bounce scene: marks the game as started, then reloads the loader scene so its Start runs again
/// from a fresh scene.
/// </summary>
public class Intermediate : MonoBehaviour {

	// Use this for initialization
	void Start () {

         ArregloMalo.YA_EMPEZO = true;
         SceneManager.LoadScene("00LoaderScene");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
