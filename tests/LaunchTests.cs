using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void LaunchOpensTheCarPanelWithTheDailySignIn()
    {
        string shown = Do("show");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("txtPlayerCoin: " + PlayerManager.Instance.player.Coins, shown);
        Assert.Contains("txtCarCoin: " + CarManager.Instance.currentCar.price, shown);
        Assert.Contains("txtSpeedLevel: LV1", shown);
        Assert.Contains("btnSign0", shown);
        Assert.Contains("txtSign1: ", shown);
        Assert.Equal(MusicName.BGMName0, SoundManager.Instance.musicAudioCSource.clip.name);
        Assert.True(SoundManager.Instance.musicAudioCSource.isPlaying);
    }

    [Fact]
    public void EachRaceSceneBuildsAndRuns()
    {
        for (int scene = 0; scene < 4; scene++)
        {
            Host.Start();
            MapManager.Instance.currentMap.sceneId = scene;
            MapManager.Instance.currentMap.gameMode = Map.GameMode.FREE;
            SceneManager.LoadScene("Play" + scene);
            Do("wait 4", "down btnThrottleA", "wait 4");
            Assert.Equal("Play" + scene, SceneManager.GetActiveScene().name);
            Assert.True(GameMgr.Instance.lineCarControl.CurrentSpeed > 0);
        }
    }
}
