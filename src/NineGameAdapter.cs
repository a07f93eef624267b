using UnityEngine;
using Analytics;
using System.Collections.Generic;
using NameSpace.MiniJSON;

/// <summary>
/// Starts the payment SDK with the app's id and keys, packed into one JSON object as Demo's
/// InitSDK does.
/// </summary>
public class NineGameAdapter : MonoSingleton<NineGameAdapter>
{
    public string AppId = "YOUR_APP_ID";
    public string PriKey = "YOUR_PRIVATE_KEY";
    public string PubKey = "YOUR_PUBLIC_KEY";


    public void initSDK()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(SDKUnityProtocolKeys.APP_ID, AppId);
        dic.Add(SDKUnityProtocolKeys.PRI_KEY, PriKey);
        dic.Add(SDKUnityProtocolKeys.PUB_KEY, PubKey);

        SDKUnityCore.init(Json.Serialize(dic));
    }
}
