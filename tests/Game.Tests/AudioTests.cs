using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 18: the music follows the saved volumes, and a panel's pause stops it.</summary>
public class AudioTests
{
    [Fact]
    public void Job18_MenuVolumesReachTheBattleMusicAndPauseStopsIt()
    {
        TestHost.Boot();
        ArchiveDataManager.Instance.SetBool_FristGame(true);
        TestHost.Run("call StartScene.SwitchScene");
        var bgm = (Slider)SceneKit.Get(Object.FindAnyObjectByType(typeof(MainMenu)), "slider_BGM");
        var sfx = (Slider)SceneKit.Get(Object.FindAnyObjectByType(typeof(MainMenu)), "slider_SFX");
        bgm.value = 0.3f;
        sfx.value = 0.6f;
        Assert.Equal(0.3f, ((AudioSource)SceneKit.Get(AudioManager.GetInstance(), "audio_BGM")).volume);

        TestHost.Run("call Button_Level.OnLevelButtonClick", "wait 1");
        var music = Audio_Manager.Instance.Bgm_source;
        Assert.True(music.isPlaying);
        Assert.Equal((0.3f, 0.6f), (music.volume, Audio_Manager.Instance.SFX_source.volume));

        TestHost.Run("call Panel_manager.open_panel pause_panel");
        Assert.False(music.isPlaying);
        TestHost.Run("call Pause_Panel.Continue_btn");
        Assert.True(music.isPlaying);
    }
}
