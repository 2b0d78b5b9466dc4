using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void StartingAGameShowsLevelOne()
    {
        GameRun run = new GameRun();
        run.StartGame();
        run.Frames(1);
        Assert.Contains("sound Tune_Gameplay", run.Output);
        Assert.Equal("01", run.Digits("LevelIndicator"));
    }
}
