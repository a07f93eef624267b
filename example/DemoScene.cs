using UnityEngine;

namespace Example
{
    // PaymentDemo: the payment SDK's demo object drawing its four IMGUI buttons, on an Android device.
    public static class DemoScene
    {
        public static void Build()
        {
            SceneKit k = new SceneKit();
            k.Add<Demo>("Demo");
            k.Finish();
        }
    }
}
