// Stand-in for the payment SDK's protocol keys (SDKUnityProtocolKeys): the JSON keys of init and pay parameters.
public static class SDKUnityProtocolKeys
{
    public const string APP_ID = "appId";
    public const string PRI_KEY = "priKey";
    public const string PUB_KEY = "pubKey";
    public const string APP_NAME = "appName";
}
