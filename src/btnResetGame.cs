/*
 * Wipes GameLogic data, PlayerPrefs, TotSaver keys and skin data. After 0.1 seconds it reloads the
 * active scene by name, so play restarts from empty saves.
 */
using UnityEngine;

public class btnResetGame : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}

    public void ResetGame()
    {
        Debug.Log("---->> DELETED ALL PLAYER PREFS ");
        GameLogic.Instance.STOPSAVING = true;
        GameLogic.Instance.DeleteAllData();
        PlayerPrefs.DeleteAll();
        TotSaver.DeleteAll();
        SkinsManager.Instance.DeleteData();
        Invoke("Reload", 0.1f);
    }

    void Reload()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
