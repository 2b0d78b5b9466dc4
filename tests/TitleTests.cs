using InControl;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void CursorWrapsAndLearnCreditsAndQuitAnswer()
    {
        GameRun run = new GameRun();
        run.Frames(61);
        Assert.Equal(14, run.Position("menucursor").y);

        // up from Start wraps to Quit, down from Quit wraps to Start
        run.Frames(1, KeyCode.W);
        Assert.Equal(-28, run.Position("menucursor").y);
        run.Frames(1);
        run.Frames(1, KeyCode.DownArrow);
        Assert.Equal(14, run.Position("menucursor").y);
        Assert.Equal(2, run.Count("sound Title_CursorMove"));

        // a pad's d-pad moves it the same way
        run.Frames(1);
        InputDevice pad = new InputDevice { DPadDown = true };
        InputManager.AttachDevice(pad);
        run.Frames(1);
        InputManager.DetachDevice(pad);
        Assert.Equal(0, run.Position("menucursor").y);
        run.Frames(1);
        run.Frames(1, KeyCode.UpArrow);

        // Learn opens over the title and closes again
        run.Frames(1);
        run.Frames(1, KeyCode.S);
        run.Frames(1, KeyCode.Return);
        Assert.True(run.Object("learn").activeSelf);
        Assert.False(run.Object("TitleGoldPile").activeSelf);
        run.Frames(25);
        run.Frames(1, KeyCode.X);
        Assert.False(run.Object("learn").activeSelf);
        Assert.True(run.Object("TitleGoldPile").activeSelf);

        // a choice is ignored during the lockout after the last one
        run.Frames(1, KeyCode.S);
        run.Frames(1, KeyCode.Space);
        Assert.False(run.Object("credits").activeSelf);
        run.Frames(25);
        run.Frames(1, KeyCode.Space);
        Assert.True(run.Object("credits").activeSelf);
        run.Frames(25);
        run.Frames(1, KeyCode.Return);
        Assert.False(run.Object("credits").activeSelf);

        run.Frames(1, KeyCode.DownArrow);
        run.Frames(25);
        Assert.False(EngineLoop.QuitRequested);
        run.Frames(1, KeyCode.Return);
        Assert.True(EngineLoop.QuitRequested);
        Assert.Equal(5, run.Count("sound Title_OptionSelect"));
    }
}
