// The host's scene list, as Unity's build settings hold it: 0 StartScene, 1 MainMenu, 2 the battle.
using UnityEngine;

public static class Scenes
{
    /// <summary>Registers the scenes and their prefabs, then loads the title scene.</summary>
    public static void Start()
    {
        Engine.RegisterScene(0, "StartScene", TitleScene.Build);
        Engine.RegisterScene(1, "MainMenu", MenuScene.Build);
        Engine.RegisterScene(2, "Battle", BattleScene.Build);
        BattleScene.RegisterPrefabs();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Flush();
        Engine.Step();
    }
}
