// Stand-in for the payment SDK's Unity bridge (SDKUnityCore): init, pay, product list and exit; no
// payment service is reachable, so a payment answers unpaid. Answers are logged in the SDK's
// response shape (see src/Response.cs).
using System.Collections.Generic;
using NameSpace.MiniJSON;
using UnityEngine;

public static class SDKUnityCore
{
    private static bool initialized;
    private static string appId;
    private static List<Product> products = new List<Product>();

    public static void init(string paramJSON)
    {
        Dictionary<string, object> args = Json.Deserialize(paramJSON) as Dictionary<string, object>;
        object id = null;
        if (args != null)
            args.TryGetValue(SDKUnityProtocolKeys.APP_ID, out id);
        appId = id as string;
        initialized = !string.IsNullOrEmpty(appId);
        Answer(Response.LISTENER_TYPE_INIT, initialized ? 0 : -1,
            initialized ? "init ok (app " + appId + ")" : "init failed: no app id");
    }

    public static void pay(string paramJSON)
    {
        Dictionary<string, object> args = Json.Deserialize(paramJSON) as Dictionary<string, object>;
        object appName = null;
        if (args != null)
            args.TryGetValue(SDKUnityProtocolKeys.APP_NAME, out appName);
        string message = initialized ? "unpaid: no payment service" : "unpaid: sdk not initialized";
        Answer(Response.LISTENER_TYPE_PAY, -1, message + " (" + appName + ")");
    }

    public static List<Product> getProductList()
    {
        Debug.Log("[PaymentSdk] product list: " + products.Count + " products");
        return new List<Product>(products);
    }

    // host: the products the store holds.
    public static void hostSetProductList(List<Product> list)
    {
        products = new List<Product>(list);
    }

    public static void exitSDK()
    {
        Answer(Response.LISTENER_TYPE_EXIT, 0, "exit");
        Application.Quit();
    }

    private static void Answer(long type, int code, string message)
    {
        Dictionary<string, object> response = new Dictionary<string, object>();
        response.Add(Response.TYPE, type);
        response.Add(Response.CODE, code);
        response.Add(Response.MESSAGE, message);
        Debug.Log("[PaymentSdk] " + Json.Serialize(response));
    }
}
