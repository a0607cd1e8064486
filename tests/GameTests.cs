using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Removing the preferences file makes PlayerPrefs.HasKey false, so each test starts with
        // no stored highscore unless it calls SetInt.
        File.Delete("PlayerPrefs.txt");
        ScoreSystem.highscore = 0;
        Application.hasQuit = false;
        // The stub's AudioSource and Debug.Log write to the console, so capturing it lets tests
        // assert on lines such as "Hit sound: Play".
        Console.SetOut(output);
    }

    static void Frames(int n)
    {
        for (int f = 0; f < n; f++)
            Program.Frame();
    }

    static void StartGame()
    {
        // Clicking "Start !" only sets SceneManager.next; Program.Frame loads the Game scene at
        // the end of that frame, so later frames are the first to run its Start methods.
        Program.Load("MainMenu");
        Program.Frame(KeyCode.None, "Start !");
    }

    static T Find<T>() where T : Component
    {
        // First throws when no live object has the component, so a missing scene fails here rather
        // than at a following Assert.NotNull.
        return Object.scene.Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    static List<GameObject> Obstacles()
    {
        // The obstacle prefab was removed from Object.scene, so only its instances are counted.
        return Object.scene.Where(g => g.GetComponent<Obstacle>() != null).ToList();
    }

    [Fact]
    public void MainMenuShowsTheStoredHighscoreAndStartsOrQuits()
    {
        Program.Load("MainMenu");
        // The first load runs with no preferences file; the second, after SetInt writes one,
        // should show the stored 700.
        Assert.Contains("No highscore key in the register", output.ToString());
        PlayerPrefs.SetInt("Highscore", 700);
        Program.Load("MainMenu");
        Program.Frame();
        // Take(6) checks only the first six drawn entries, in drawing order; buttons appear in
        // brackets.
        Assert.Equal(new[] { "Two Lane Ninja", "Highscore : 700", "[Start !]", "[Quit]", "Alex Morgan", "Graphics" }, GUI.screen.Take(6));
        Program.Frame(KeyCode.None, "Start !");
        Assert.NotNull(Find<SongPlayer>());
        Program.Load("MainMenu");
        Program.Frame(KeyCode.None, "Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SongChartsItsSectionsFromStep128AndEndsOnStep679()
    {
        StartGame();
        Song song = SongPlayer.i.song;
        int[] beats = song.events.OfType<BeatEventProto>().Select(e => e.beat).ToArray();
        Assert.Equal(657, song.length);
        Assert.Equal(new[] { 128, 136, 148, 152, 160, 168, 172, 180, 184, 192 }, beats.Take(10));
        Assert.Equal(new[] { 256, 262, 264, 270, 274, 280 }, beats.SkipWhile(b => b < 256).Take(6));
        Assert.Equal(new[] { 384, 390, 392, 396, 402, 404, 408, 412 }, beats.SkipWhile(b => b < 384).Take(8));
        Assert.Equal(new[] { 512, 520 }, beats.SkipWhile(b => b < 512).Take(2));
        Assert.Equal(632, beats.Last());
        Assert.Equal(98, beats.Length);
        Assert.Equal(679, Assert.Single(song.events.OfType<BeatEventEndSong>()).beat);
    }

    [Fact]
    public void GameScenePlacesObstaclesAndMarkersThatScrollLeftOnTheSongSteps()
    {
        StartGame();
        List<GameObject> obstacles = Obstacles();
        Assert.Equal(98, obstacles.Count);
        Assert.Equal(new Vector3(32, 1.5f, -2), obstacles[0].transform.position);
        Assert.Equal(new Vector3(34, -1.5f, -2), obstacles[1].transform.position);
        List<GameObject> markers = Object.scene.Where(g => g.name == "Cube").ToList();
        // The markers are the primitives named "Cube", four for each of the song's 657 steps.
        Assert.Equal(657 * 4, markers.Count);
        Assert.Equal((new Vector3(1, 0, 0), 9f), (markers[1].transform.position, markers[1].transform.localScale.y));
        // Sixty frames are one second of game time.
        Frames(60);
        Assert.Equal(11, SongPlayer.i.song.current);
        // Precision 3 compares to three decimals; the obstacle's x drops from 32 to 29.1667, the
        // same 2.8333 the song player moved, while the ninja stays at -1.2.
        Assert.Equal(-2.8333f, SongPlayer.i.transform.position.x, 3);
        Assert.Equal(29.1667f, obstacles[0].transform.position.x, 3);
        Assert.Equal(-1.2f, Find<Ninja>().transform.position.x);
    }

    [Fact]
    public void SpaceSwitchesLaneAndTheSlashDestroysTheObstacleInRange()
    {
        StartGame();
        GameObject first = Obstacles()[0];
        Frames(677);
        Program.Frame(KeyCode.Space);
        Ninja ninja = Find<Ninja>();
        Assert.Equal(1.5f, ninja.transform.position.y);
        Assert.True(ninja.slashGO.activeSelf);
        // The cast uses Object's implicit bool, which turns false once EndFrame has destroyed the
        // obstacle; a null comparison would still pass.
        Assert.False((bool)first);
        // Matching both lines together also checks their order: the hit sound is logged
        // immediately before the woosh.
        Assert.Contains("Hit sound: Play\nWoosh: Play", output.ToString());
        Assert.Equal((1, 1, 100, 100), (ScoreSystem.streak, ScoreSystem.multiplier, ScoreSystem.score, ScoreSystem.highscore));
        Assert.Contains(Object.scene, g => g.name == "Particle");
        // Thirty-one frames, about 0.52 s, must be enough for the spawned particle to be
        // destroyed.
        Frames(31);
        Assert.DoesNotContain(Object.scene, g => g.name == "Particle");
    }

    [Fact]
    public void AnObstaclePassingUntouchedIsOneMissThatFadesTheMelodyUntilTheNextHit()
    {
        StartGame();
        Frames(677);
        Program.Frame(KeyCode.Space);
        Frames(100);
        // Exactly one miss line over 100 frames: a passing obstacle must not play the miss sound
        // once per frame.
        Assert.Single(Regex.Matches(output.ToString(), "Miss sound: Play"));
        Assert.Equal((0, 0, 100), (ScoreSystem.streak, ScoreSystem.multiplier, ScoreSystem.score));
        Assert.Equal(0.3f, SongPlayer.i.sourceFront.volume);
        Program.Frame(KeyCode.Space);
        Frames(10);
        Assert.Equal(1, ScoreSystem.streak);
        Assert.Equal(1f, SongPlayer.i.sourceFront.volume);
    }

    [Fact]
    public void HudShowsTheRunAndTheStoredHighscore()
    {
        PlayerPrefs.SetInt("Highscore", 500);
        StartGame();
        Program.Frame();
        Assert.Contains("Score : 0\nStreak : 0\nMultiplier : 0\nHighscore : 500", GUI.screen);
    }

    [Fact]
    public void EscapeStopsSongScrollingAndNinjaAndEachPauseButtonWorks()
    {
        StartGame();
        Frames(10);
        Program.Frame(KeyCode.Escape);
        Assert.Contains("Back music: Pause\nFront music: Pause", output.ToString());
        Assert.Equal(new[] { "[Resume]", "[Restart]", "[Main Menu]", "[Quit]" }, GUI.screen.Take(4));
        float x = SongPlayer.i.transform.position.x;
        int step = SongPlayer.i.song.current;
        // Space while paused must not switch lanes: the ninja's y stays -1.5, and the position and
        // step must not change either.
        Program.Frame(KeyCode.Space);
        Frames(30);
        Assert.Equal((x, step, -1.5f), (SongPlayer.i.transform.position.x, SongPlayer.i.song.current, Find<Ninja>().transform.position.y));

        Program.Frame(KeyCode.None, "Resume");
        Assert.Contains("Back music: UnPause\nFront music: UnPause", output.ToString());
        Frames(1);
        Assert.True(SongPlayer.i.transform.position.x < x);

        Program.Frame(KeyCode.Escape);
        Program.Frame(KeyCode.None, "Restart");
        Assert.Equal((0f, 0, false), (SongPlayer.i.transform.position.x, SongPlayer.i.song.current, SongPlayer.i.paused));

        Program.Frame(KeyCode.Escape);
        Program.Frame(KeyCode.None, "Main Menu");
        Assert.NotNull(Find<MainMenu>());

        Program.Frame(KeyCode.None, "Start !");
        Program.Frame(KeyCode.Escape);
        Program.Frame(KeyCode.None, "Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SongEndOpensTheEndMenuThatSavesTheHighscore()
    {
        StartGame();
        Frames(677);
        Program.Frame(KeyCode.Space);
        // After 2920 further frames the song is past its end and the end menu is the only thing
        // drawn, so the whole screen is compared.
        Frames(2920);
        Assert.Equal(new[] { "Score : 100", "Highscore : 100", "[Retry !]", "[Main Menu]", "[Quit]" }, GUI.screen);

        // A restart of the program starts with no highscore in memory.
        ScoreSystem.highscore = 0;
        Program.Frame(KeyCode.None, "Main Menu");
        Program.Frame();
        Assert.Contains("Highscore : 100", GUI.screen);

        Program.Load("EndMenu");
        Program.Frame(KeyCode.None, "Retry !");
        Assert.NotNull(Find<SongPlayer>());
        Program.Load("EndMenu");
        Program.Frame(KeyCode.None, "Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void GizmoDrawsTheFourRangesEndToEndInTheirColours()
    {
        StartGame();
        Gizmos.lines.Clear();
        Find<Ninja>().OnDrawGizmos();
        // Lines are recorded in drawing order, so the colours fix which range is drawn first.
        Assert.Equal(new[] { Color.red, Color.yellow, Color.green, Color.blue }, Gizmos.lines.Select(l => l.color));
        Assert.Equal(-1.2f, Gizmos.lines[0].from.x);
        for (int l = 1; l < 4; l++)
            Assert.Equal(Gizmos.lines[l - 1].to, Gizmos.lines[l].from);
        // Rounding hides float error from summing; the ends give ranges of 0.2, 0.5, 1.0 and 2.0
        // units laid end to end from the ninja at -1.2.
        Assert.Equal(new[] { -1.0, -0.5, 0.5, 2.5 }, Gizmos.lines.Select(l => Math.Round(l.to.x, 4)));
    }

    [Fact]
    public void MultiplierFollowsTheStreakUpTo30AndTheHighscoreOnlyRises()
    {
        PlayerPrefs.SetInt("Highscore", 49550);
        StartGame();
        for (int h = 0; h < 31; h++)
            SongPlayer.i.OnHit();
        // The expected values fit 100 points times the multiplier per hit, with the multiplier
        // capped at 30: 100 × (1 + … + 30) + 100 × 30 = 46500 + 3000 = 49500, still below the
        // stored 49550, so the highscore stays.
        Assert.Equal((31, 30, 49500, 49550), (ScoreSystem.streak, ScoreSystem.multiplier, ScoreSystem.score, ScoreSystem.highscore));
        SongPlayer.i.OnMiss();
        SongPlayer.i.OnHit();
        // The miss resets the streak, and one hit at multiplier 1 brings the score to 49600, which
        // passes 49550 and raises the highscore.
        Assert.Equal((1, 1, 49600, 49600), (ScoreSystem.streak, ScoreSystem.multiplier, ScoreSystem.score, ScoreSystem.highscore));
    }

    [Fact]
    public void DownArrowAloneDoesNothingAndASlashOutOfReachOnlyWhooshes()
    {
        StartGame();
        Program.Frame(KeyCode.DownArrow);
        Assert.Equal(-1.5f, Find<Ninja>().transform.position.y);
        // The slash comes 70 frames earlier than in the hit tests, before any obstacle is within
        // reach, so nothing is destroyed and no hit sound plays.
        Frames(607);
        Program.Frame(KeyCode.Space);
        Assert.Contains("Woosh: Play", output.ToString());
        Assert.DoesNotContain("Hit sound", output.ToString());
        Assert.Equal(98, Obstacles().Count);
    }
}
