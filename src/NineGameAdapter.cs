using UnityEngine;
using System.Collections.Generic;
using NameSpace.MiniJSON;

/// <summary>
/// Starts the payment SDK with the app's id and keys, packed into one JSON object as Demo's
/// InitSDK does.
/// </summary>
public class NineGameAdapter : MonoBehaviour
{
    public string AppId = "YOUR_APP_ID";
    public string PriKey = "YOUR_PRIVATE_KEY";
    public string PubKey = "YOUR_PUBLIC_KEY";

    private static NineGameAdapter sInstance;

    // Finds the adapter in the loaded scenes or creates a persistent one.
    public static NineGameAdapter Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<NineGameAdapter>();
                if (sInstance == null)
                {
                    sInstance = new GameObject("NineGameAdapter").AddComponent<NineGameAdapter>();
                }
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    public void initSDK()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(SDKUnityProtocolKeys.APP_ID, AppId);
        dic.Add(SDKUnityProtocolKeys.PRI_KEY, PriKey);
        dic.Add(SDKUnityProtocolKeys.PUB_KEY, PubKey);

        SDKUnityCore.init(Json.Serialize(dic));
    }
}
