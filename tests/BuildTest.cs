using UnityEngine;
using Xunit;

public class BuildTest : GameTest
{
    [Fact]
    public void HomeSceneRunsTheScriptsThroughTheFrameLoop()
    {
        Assert.Equal("HomeScene", Application.loadedLevelName);
        Assert.Equal("100", Text("Canvas/HomePanel/Coins"));
        Assert.True(SoundManager.current.GetComponent<AudioSource>().isPlaying);
    }
}
