/*
 * Checks that the BGM and SFX volumes stored in DataManager before the menu carry over to the
 * battle's Audio_Manager sources, and that the battle music stops while the pause panel is open
 * and plays again after Continue_btn.
 */
using Xunit;

/// <summary>The music follows the saved volumes, and a panel's pause stops it.</summary>
public class AudioTests
{
    [Fact]
    public void MenuVolumesReachTheBattleMusicAndPauseStopsIt()
    {
        TestHost.Boot();
        // True marks the first-battle tutorial as already done, so the level starts without it.
        ArchiveDataManager.Instance.SetBool_FristGame(true);
        DataManager.Instance.SetVolume_BGM(0.3f);
        DataManager.Instance.SetVolume_SFX(0.6f);
        TestHost.Run("call StartScene.SwitchScene", "call Button_Level.OnLevelButtonClick", "wait 1");
        var music = Audio_Manager.Instance.Bgm_source;
        Assert.True(music.isPlaying);
        Assert.Equal((0.3f, 0.6f), (music.volume, Audio_Manager.Instance.SFX_source.volume));

        TestHost.Run("call Panel_manager.open_panel pause_panel");
        Assert.False(music.isPlaying);
        TestHost.Run("call Pause_Panel.Continue_btn");
        Assert.True(music.isPlaying);
    }
}
