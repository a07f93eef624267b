using UnityEngine;

namespace Example
{
    // The build's scene list: each scene's builder stands in for its scene file.
    public static class Scenes
    {
        public static void RegisterAll()
        {
            EngineHost.RegisterScene("StartUpScene", StartUpScene.Build);
            EngineHost.RegisterScene("MainMenu", MainMenuScene.Build);
            EngineHost.RegisterScene("MinesLevel", MinesLevelScene.Build);
            foreach (string level in FightLevelScene.Levels)
                EngineHost.RegisterScene(level, () => FightLevelScene.Build(level));
            foreach (string level in PlatformLevelScene.Levels)
                EngineHost.RegisterScene(level, () => PlatformLevelScene.Build(level));
            EngineHost.RegisterScene("PaymentDemo", DemoScene.Build);
        }
    }
}
