/*
 * Checks the game right after Play's constructor starts it: the Garage scene is active, the car
 * panel shows 5000 coins, car 0 at price 0 and LV1, the open sign-in slot with a countdown, and
 * the first background track playing.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void LaunchOpensTheCarPanelWithTheDailySignIn()
    {
        string shown = Do("show");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("txtPlayerCoin: 5000", shown);
        Assert.Contains("txtCarCoin: 0", shown);
        Assert.Contains("txtSpeedLevel: LV1", shown);
        Assert.Contains("btnSign0", shown);
        Assert.Contains("txtSign1: ", shown);
        Assert.Equal(MusicName.BGMName0, SoundManager.Instance.musicAudioSource.clip.name);
        Assert.True(SoundManager.Instance.musicAudioSource.isPlaying);
    }
}
