/*
 * Shows title news fetched from PlayFab. Show destroys the old rows, sends the request and opens
 * the popup right away, so the success callback adds the new rows later. An error is only logged
 * and leaves the list empty.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using TMPro;

public class UI_ModalNews : UI_PopupModal
{

    public GameObject ContentContainer;
    public OneNewRow prefNewRow;



    private void Awake()
    {

    }

    public void Update()
    {

    }

    public override void Show(bool WithTween = true)
    {
        foreach (Transform tr in ContentContainer.transform)
        {
            Destroy(tr.gameObject);
        }

        var request = new GetTitleNewsRequest();
        Debug.Log("Looking for Playfab News");
        PlayFabClientAPI.GetTitleNews(request, result =>
        {
            Debug.Log("--> News Suceesfully loaded");
            if (result.News.Count > 0)
            {
                // The timestamp of the first returned item is saved as text under
                // LastUpdatedNews_Timestamp.
                var _ultimaFechaRecibida = result.News[0].Timestamp.ToString();
                PlayerPrefs.SetString("LastUpdatedNews_Timestamp", _ultimaFechaRecibida);
            }
            foreach (var news in result.News)
            {
                OneNewRow NewRow = Instantiate(prefNewRow);
                NewRow.TitleText.text = news.Title;
                NewRow.TimeStampText.text = news.Timestamp.ToString();
                NewRow.BodyText.text = news.Body;
                // Passing false keeps the row's local layout values instead of preserving its
                // world position.
                NewRow.transform.SetParent(ContentContainer.transform, false);
            }
        }
        , error =>
        {
            Debug.Log("Error Retrieving News: ");
            Debug.Log(error.ErrorMessage);
        });

        base.Show();
    }

    public void ShowNews()
    {

    }

}
