using UnityEngine;

namespace Example
{
    // StartUpScene: the logo, the intro and the store screen under StartUp.
    public static class StartUpScene
    {
        public static void Build()
        {
            SceneKit k = new SceneKit();
            GameObject canvas = k.Obj("Canvas_StartUp");
            StartUp startUp = canvas.AddComponent<StartUp>();
            startUp.CalnoraScreen = Screen(k, "LogoScreen", canvas);
            startUp.IntroScreen = Screen(k, "IntroScreen", canvas);
            startUp.StoreScreen = Screen(k, "StoreScreen", canvas);
            k.Finish();
        }

        static GameObject Screen(SceneKit k, string name, GameObject parent)
        {
            GameObject go = k.Obj(name, parent, false);
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Alphaeffect>();
            return go;
        }
    }
}
