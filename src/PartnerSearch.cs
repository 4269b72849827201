/*
 * Opens the service page through LanguageController when a search starts; a coroutine that posts
 * form data and opens the URL from a JSON response also lives here.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.Networking;

public class PartnerSearch : MonoBehaviour
{
    public void StartSearch()
    {
        LanguageController.Instance.OpenServiceURL();
    }

    /// <summary>
    /// currently not in use
    /// </summary>
    private IEnumerator GetSearchLink(List<IMultipartFormSection> formData)
    {
        var www = UnityWebRequest.Post("https://www.partner-portal.example/fileadmin/konfigurator/getconfig.php", formData);
        yield return www.SendWebRequest();

        if (www.result == UnityWebRequest.Result.Success)
        {
            // HandleDeserializationError logs each error and marks it handled, so Json.NET skips
            // the faulty member instead of throwing.
            var response = JsonConvert.DeserializeObject<SearchResponse>(www.downloadHandler.text, new JsonSerializerSettings { Error = HandleDeserializationError });

            Debug.Log(response.Erfolg);
            Debug.Log(response.SuchURL);
            Debug.Log(response.Msg);

            // A URL is opened only when Erfolg is true and SuchURL is neither null nor empty.
            if (response.Erfolg && !string.IsNullOrEmpty(response.SuchURL))
            {
                Application.OpenURL(response.SuchURL);
            }
        }
        else
        {
            Debug.Log(www.error);
        }

        www.Dispose();
    }

    private void HandleDeserializationError(object sender, ErrorEventArgs errorArgs)
    {
        Debug.Log(errorArgs.ErrorContext.Error.Message);
        errorArgs.ErrorContext.Handled = true;
    }

}

/// <summary>
/// The field names are the JSON keys Json.NET maps into them.
/// </summary>
[System.Serializable]
public class SearchResponse
{
    public bool Erfolg;
    public string SuchURL;
    public string Msg;
}
