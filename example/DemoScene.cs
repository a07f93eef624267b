using UnityEngine;

namespace Example
{
    // PaymentDemo: the payment SDK's demo object drawing its four IMGUI buttons, on an Android device.
    public static class DemoScene
    {
        public static void Build()
        {
            Application.platform = RuntimePlatform.Android;
            SceneKit k = new SceneKit();
            k.Add<Demo>("Demo");
            k.Finish();
        }
    }
}
