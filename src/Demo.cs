/*
 * Draws a test panel of four buttons that drive the SDKUnityCore wrapper: init, pay, product list
 * and exit. OnGUI can run several times per frame, and a GUILayout.Button returns true only during
 * the event that completes its click, so each action fires once per click.
 */
using UnityEngine;

using NameSpace.MiniJSON;
using System.Collections.Generic;

public class Demo : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        //InitSDK
        if (GUILayout.Button("InitSDK",
            GUILayout.Width(200), GUILayout.Height(50)))
        {
            Debug.Log("Start InitSDK!");
            // Returning ends OnGUI for this event, so no button below it is drawn or checked until
            // the next event.
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            string appId = "";
            string priKey = "";
            string pubKey = "";

            // The three key constants become JSON object keys. Json.Serialize turns the dictionary
            // into a single JSON string, the form init accepts.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(SDKUnityProtocolKeys.APP_ID, appId);
            dic.Add(SDKUnityProtocolKeys.PRI_KEY, priKey);
            dic.Add(SDKUnityProtocolKeys.PUB_KEY, pubKey);

            string paramJSON = Json.Serialize(dic);
            SDKUnityCore.init(paramJSON);
        }

        //Pay
        if (GUILayout.Button("Start Pay",
            GUILayout.Width(200), GUILayout.Height(50)))
        {
            Debug.Log("Start Pay!");
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
            string appInfo = "unity demo";  //由我方自定义传入的字符串

            // Pay takes the same JSON-object form as init, here holding only the app-name key.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(SDKUnityProtocolKeys.APP_NAME, appInfo);

            string param = Json.Serialize(dic);
            SDKUnityCore.pay(param);
        }

        //获取商品列表
        if (GUILayout.Button("Get ProductList",
            GUILayout.Width(200), GUILayout.Height(50)))
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            // Only the names are logged; the other Product fields are not read here.
            List<Product> productList = SDKUnityCore.getProductList();
            foreach (Product product in productList)
            {
                Debug.Log("Get ProductName:" + product.name);
            }
        }

        //Exit
        if (GUILayout.Button("Exit", GUILayout.Width(200), GUILayout.Height(50)))
        {
            Debug.Log("Exit!");
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            // Exit sends no parameters, unlike init and pay.
            SDKUnityCore.exitSDK();
        }
    }
}
