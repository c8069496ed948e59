// The title scene (build index 0) and the persistent managers that it holds.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the title scene in code: a camera tagged MainCamera, an ArchiveDataManager and a
/// DataManager loaded from Resources with both volumes at 1, and a canvas whose StartScene
/// component gets its objects through reflection-set fields. Buttons reach StartScene methods as
/// persistent listeners, and the hidden new_game_obj holds the confirm dialog. The scene ends by
/// adding an AudioManager with an effects list named effects1 and no effects.
/// </summary>
public static class TitleScene
{
    public static void Build()
    {
        Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";

        var archive = Obj("ArchiveDataManager").AddComponent<ArchiveDataManager>();
        Set(archive, "itemAttributeList", Resources.Load<ItemAttributes>("Data/ItemAttributes"));
        var data = Obj("DataManager").AddComponent<DataManager>();
        data.room_Data = Resources.Load<Room_Data>("Data/Room_Data");
        data.volume_BGM = 1;
        data.volume_SFX = 1;

        var canvas = Obj("Canvas").transform;
        var start = Obj("StartScene", canvas).AddComponent<StartScene>();
        var newGame = Obj("new_game_obj", canvas, false);
        start.new_game_obj = newGame;
        start.new_game_txt = Text("new_game_txt", newGame.transform);
        // The confirm button gets two listeners, so a click runs DeletJosnData first and then
        // SwitchScene.
        Button("Button_确定", newGame.transform, start, "DeletJosnData").onClick.AddPersistentListener(start, "SwitchScene");
        Set(start, "image_NewGame", Labelled(Button("image_NewGame", canvas, start, "Open_newgame_txt").gameObject, "新游戏"));
        Set(start, "image_ContinueGame", Labelled(Button("image_ContinueGame", canvas, start, "SwitchScene").gameObject, "继续游戏"));
        Set(start, "image_ContinueGame_ZD", Labelled(Obj("image_ContinueGame_ZD", canvas), "继续游戏（无存档）"));
        Set(start, "text_Vesion", Text("text_Vesion", canvas));
        Set(start, "audioData", new AudioData { audioCliName = "title", audioClip = Clip("Audio/title"), volume = 1 });
        Set(start, "slider_BGM", Slider("slider_BGM", canvas));
        Set(start, "slider_SFX", Slider("slider_SFX", canvas));
        Set(start, "button_SanLiang", Button("button_SanLiang", canvas, start, "SanLiang"));
        Button("button_quit", canvas, start, "quit_game");

        AudioManager("effects1");
    }

    /// <summary>The button's caption, so that <c>show</c> tells which of them is shown.</summary>
    static GameObject Labelled(GameObject button, string label)
    {
        // The caption takes the button's own name, so show prints it under that name whenever its
        // text is not empty.
        Text(button.name, button.transform, label);
        return button;
    }
}
