/*
 * On the first launch, reports the install to a remote tracking endpoint and stores the
 * transaction and contract IDs it returns. Start runs only while the FirstRun pref is 0: it
 * collects a language code, a platform name and the advertising ID, then starts
 * SendInstallEventToAdrout from the ID callback. The coroutine tries the request up to three times
 * and sets FirstRun to 1 only after a reply that starts as JSON, so if all attempts fail the
 * report is tried again on the next launch.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdroutTracking : MonoBehaviour
{
    public string ApplicationId = "ADROUT_APP_ID";
    /// <summary>
    /// Filled with the app ID, advertising ID, platform name and language code, in that order.
    /// </summary>
    private readonly string urlTemplate = "http://alpha-edge.adrout.net/app_match/{0}/{1}/{2}/{3}";

    /// <summary>
    /// Serializable with public fields so JsonUtility can fill it; the field names must match the
    /// reply's JSON keys.
    /// </summary>
    [Serializable]
    private struct AdroutResponse
    {
        public string ContractId;
        public string TransactionId;
    }

    private const string FirstRunToken = "FirstRun";
    private const string OkResponse = "OK";

    private string IDFA;
    private string platform;
    private string language;
    private string transactionId;
    private string contractId;

    public IEnumerator SendInstallEventToAdrout()
    {
        print("SendInstallEventToAdrout<<<");

        // i runs 0, 1, 2, giving at most three attempts with no delay between them.
        for (int i=0; i<=2; i++)
        {
            string urlStr = string.Format(urlTemplate, ApplicationId, IDFA, platform, language);
            print("urlStr=" + urlStr);
            using WWW www = new WWW(urlStr);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("CONNECT ERROR CONTINUE " + i);
                continue;
            }
            else
            {
                if (www.isDone)
                {
                    print(www.text);
                    if (string.IsNullOrEmpty(www.text))
                    {
                        print("String.IsNullOrEmpty(www.text)");
                        continue;
                    }
                    else
                    {
                        // A reply that does not start with a brace counts as a failed attempt, and
                        // the loop tries again.
                        if (www.text.StartsWith("{"))
                        {
                            AdroutResponse adroutResponse = JsonUtility.FromJson<AdroutResponse>(www.text);
                            // A JSON reply without a transaction ID still ends the loop and marks
                            // the first run done, leaving the stored IDs untouched.
                            if (!string.IsNullOrEmpty(adroutResponse.TransactionId))
                            {
                                transactionId = adroutResponse.TransactionId;
                                contractId = adroutResponse.ContractId;
                                print("contractId:" + contractId);
                                print("transactionId:" + transactionId);
                                PlayerPrefs.SetString("TransactionId", transactionId);
                                PlayerPrefs.SetString("ContractId", contractId);
                            }
                            PlayerPrefs.SetInt(FirstRunToken, 1);
                            yield break;
                        }
                        else
                        {
                            print("response is not JSON");
                        }
                    }
                }
            }
        }
        // Reached only after three failed attempts, with FirstRun still 0.
        print("SendInstallEventToAdrout>>>");
    }

    /// <summary>
    /// Maps the OS string to a platform name; iPhone, Mac and Apple give "Apple", and a string with
    /// none of the names gives "Unknown".
    /// </summary>
    private string GetPlatform()
    {
        string platform = SystemInfo.operatingSystem;
        if (platform.IndexOf("iPhone") != -1)
        {
            platform = "Apple";
        }
        if (platform.IndexOf("Mac") != -1)
        {
            platform = "Apple";
        }
        else if (platform.IndexOf("Android") != -1)
        {
            platform = "Android";
        }
        else if (platform.IndexOf("Apple") != -1)
        {
            platform = "Apple";
        }
        else if (platform.IndexOf("Kindle") != -1)
        {
            platform = "Kindle";
        }
        else if (platform.IndexOf("Windows") != -1)
        {
            platform = "Windows";
        }
        else
        {
            platform = "Unknown";
        }
        return platform;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt(FirstRunToken, 0) == 0)
        {
           
            language = LanguageMap.GetIsoLang(Application.systemLanguage);
            platform = GetPlatform();
            // The request is started from the callback so the advertising ID is set before the URL
            // is built.
            Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
            {
                IDFA = advertisingId;
                StartCoroutine(SendInstallEventToAdrout());
            });
        }
    }
}
