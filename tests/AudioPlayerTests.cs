using UnityEngine;
using Xunit;
using Assets.Logic.InSceneSingletons;

public class AudioPlayerTests
{
    [Fact]
    public void MusicAndTheTwoPoolsPickTheirSources()
    {
        GameRun run = new GameRun();
        run.Frames(1);
        AudioPlayer audio = AudioPlayer.singleInstance;
        // four low priority sources, five high priority, then the music source; clips last half
        // a second and no time passes here, so every source started stays busy
        AudioSource[] sources = run.Root.GetComponentsInChildren<AudioSource>(true);
        Assert.Equal(10, sources.Length);
        AudioSource music = sources[9];
        Assert.Equal("Tune_Title", music.clip.name);
        Assert.True(music.loop && music.isPlaying);
        audio.StopMusic();
        Assert.False(music.isPlaying);
        Assert.Null(music.clip);

        // the low pool takes the next source in turn even when busy
        for (int i = 0; i < 5; i++)
        {
            audio.PlayLowPrioritySound(SoundType.Gameplay_PlayerShoot + i);
        }
        Assert.Equal("Gameplay_EnemyDies", sources[3].clip.name);
        Assert.Equal("Gameplay_PlayerCollectsTreasure", sources[0].clip.name);

        // the high pool takes the next source in turn while it is idle, setting the pitch
        for (int i = 0; i < 5; i++)
        {
            audio.PlayHighPrioritySound(SoundType.Gameplay_PlayerShoot + i, 0.0f, 1.5f);
        }
        Assert.Equal("Gameplay_PlayerShoot", sources[4].clip.name);
        Assert.Equal(1.5f, sources[8].pitch);

        // with the next one busy it takes the first idle one, and turns on from there
        sources[6].Stop();
        audio.PlayHighPrioritySound(SoundType.Gameplay_KeyAppears);
        Assert.Equal("Gameplay_KeyAppears", sources[6].clip.name);

        // with none idle it falls back to the low pool's next source
        audio.PlayHighPrioritySound(SoundType.Gameplay_LevelCompleted);
        Assert.Equal("Gameplay_LevelCompleted", sources[1].clip.name);
        Assert.Equal("Gameplay_EnemyDies", sources[7].clip.name);

        // after its clip's length a source is idle again
        run.Frames(31);
        Assert.False(sources[4].isPlaying);
    }
}
