/*
 * Plays scripted command lines through Program.Run and checks the printed text, split at each
 * [shown] listing. Part 0 holds the startup output, part k holds the listing before command k
 * followed by that command's output, and the last part holds what the final command left shown.
 * Play resets the scene roots, PlayerPrefs, the activity and CHANNEL before each run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the engine, the activity and CHANNEL are process-wide.
public class JobTests
{
    /// <summary>
    /// The five-second wait covers the intro's printing and its switch to Story, which
    /// IntroPrintsItsWordsThenShowsStory shows complete by then.
    /// </summary>
    const string ToStory = "Start clickStart\nStart startButton\nwait 5\n";
    /// <summary>
    /// Next has no third word, so it gets the empty string and the panel ends at once; the 0.3 s
    /// wait lets the switch to Story2 happen.
    /// </summary>
    const string ToStory2 = ToStory + "Forest Next\nwait 0.3\n";

    /// <summary>
    /// A null channel removes the CHANNEL variable, so the activity's getChannel answers "none".
    /// </summary>
    static string[] Play(string input, string channel = null)
    {
        Environment.SetEnvironmentVariable("CHANNEL", channel);
        Host.roots.Clear();
        PlayerPrefs.DeleteAll();
        AndroidActivity.current = new AndroidActivity();
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Run(new StringReader(input));
        return output.ToString().Split("[shown]");
    }

    // What the last command left shown.
    static string Shown(string input) => Play(input).Last();

    /// <summary>
    /// GameObject.Find needs the canvas to be active, so this only works while SORFCanvas is shown.
    /// </summary>
    static bool Ani() => GameObject.Find("SORFCanvas").GetComponent<Animator>().GetBool("ani");

    [Theory]
    [InlineData(null, false, false)]
    [InlineData("oppo", true, true)]
    [InlineData("vivo", true, false)]
    public void MainMenuOpensForItsChannel(string channel, bool kfAndYs, bool moreBtn)
    {
        // With no commands there are exactly two parts: the startup output, then the only listing,
        // where Menu's children are indented by two spaces.
        string[] steps = Play("", channel);
        Assert.EndsWith("activity: changeState(1)\n", steps[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(kfAndYs, steps[1].Contains("  kf\n  ys\n"));
        Assert.Equal(moreBtn, steps[1].Contains("  moreBtn\n"));
    }

    [Fact]
    public void MusicSwitchShowsTheSettingAndOtherValuesLeaveIt()
    {
        // steps[2] is the listing after setMusic 0 and steps[3] the listing after setMusic 7, so
        // their equality shows that 7 changed nothing.
        string[] steps = Play("Menu setMusic 0\nMenu setMusic 7");
        Assert.Contains("Menu\n  music_off\n  Start", steps[2]);
        Assert.Equal(steps[2], steps[3]);
        Assert.Equal(0, AudioListener.volume);

        Assert.Contains("Menu\n  music_on\n  Start", Shown("Menu setMusic 0\nMenu setMusic 1"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PrivacyPolicyReachesTheActivity()
    {
        Assert.Contains("activity: clickYS()\n  the privacy policy would open", Play("Menu clickYS")[1]);
    }

    [Fact]
    public void MoreGamesReachesTheActivity()
    {
        Assert.Contains("activity: moreGame()\n  the more-games page would open", Play("Menu moreGame")[1]);
    }

    [Fact]
    public void ExitEndsTheExample()
    {
        // exit sets finished, so Run stops before reading the second line, which leaves three
        // parts: startup, the first listing with exit's output, and the final listing.
        string[] steps = Play("Menu exit\nStart startButton");
        Assert.EndsWith("activity: exit()\n", steps[1]);
        Assert.Equal(3, steps.Length);
    }

    [Fact]
    public void StartButtonShowsTheIntro()
    {
        Assert.Equal("\nSORFCanvas\nIntro\n  IntroText \"\"\nConstant\n", Shown("Start startButton"));
    }

    [Fact]
    public void StartGameClearsFinishAndReportsState2()
    {
        string[] steps = Play("Start clickStart");
        Assert.Contains("activity: setFinish(False)\n", steps[1]);
        Assert.EndsWith("activity: changeState(2)\n", steps[1]);
    }

    [Fact]
    public void IntroPrintsItsWordsThenShowsStory()
    {
        // steps[3] starts with the listing after two seconds: 16 characters at 8 a second. The
        // changeState(4) line is printed during the following wait 3.
        string[] steps = Play("Start startButton\nwait 2\nwait 3");
        Assert.Contains("IntroText \"Night falls. Two\"", steps[3]);
        Assert.Equal("\nSORFCanvas\nStory\n  Forest\n  River\nConstant\n", steps[4]);
        Assert.EndsWith("activity: changeState(4)\n", steps[3]);
    }

    [Fact]
    public void NarrationPrintsEightLettersASecondThenShowsNext()
    {
        // After one second "The wolf" (8 characters) is shown. After two seconds all 15 characters
        // of "The wolf waits." are shown and the panel has moved on.
        Assert.Contains("SORFCanvas\n  next(Clone)\n    Text \"The wolf\"\n    Title \"Forest\"\nConstant", Shown(ToStory + "Forest Next The wolf waits.\nwait 1"));
        Assert.True(Ani());

        string[] steps = Play(ToStory + "Forest Next The wolf waits.\nwait 2");
        Assert.Equal("\nSORFCanvas\nStory2\n  Castle\n  Door\n  Potion\nConstant\n", steps.Last());
        Assert.EndsWith("activity: changeState(4)\n", steps[^2]);
        Assert.False(Ani());
    }

    [Fact]
    public void PanelWithEmptyTextEndsAtOnce()
    {
        Assert.Equal("\nSORFCanvas\nStory2\n  Castle\n  Door\n  Potion\nConstant\n", Shown(ToStory2));
    }

    [Fact]
    public void LossShowsTryAgainAndEndsInState3()
    {
        Assert.Equal("\nSORFCanvas\n  failedTryAgain\nEnd\nConstant\n", Shown(ToStory + "River Failed You fall.\nwait 2"));
        Assert.True(AndroidActivity.current.finish);
        Assert.Equal(3, AndroidActivity.current.status);
    }

    [Fact]
    public void WinShowsTryAgainAndEndsInState3()
    {
        Assert.Equal("\nSORFCanvas\n  successTryAgain\nEnd\nConstant\n", Shown(ToStory2 + "Castle LastWin You win.\nwait 2"));
        Assert.Equal(3, AndroidActivity.current.status);

        Assert.StartsWith("\nSORFCanvas\n  successTryAgain\n", Shown(ToStory2 + "Castle Yueyu3LastWin"));
    }

    [Fact]
    public void RestartBuildsTheSceneAgainAndKeepsMusic()
    {
        // PlayerPrefs survives the scene load, so the rebuilt menu still shows music_off.
        Assert.Equal("\nSORFCanvas\nMenu\n  music_off\n  Start\nConstant\n", Shown("Menu setMusic 0\n" + ToStory + "River Failed\nwait 0.3\nfailedTryAgain Restart\nwait 0.1"));
    }

    [Fact]
    public void HealthBuildsTheSceneAgainThreeSecondsLater()
    {
        // The Health argument resolves by name even though Health is hidden. At 2.9 s it is still
        // shown; by 3.1 s the scene has been rebuilt without it.
        string[] steps = Play(ToStory2 + "Potion SuccessGameObject Health\nwait 2.9\nwait 0.2");
        Assert.Contains("Health\n", steps[^2]);
        Assert.StartsWith("\nSORFCanvas\nMenu\n", steps[^1]);
        Assert.DoesNotContain("Health", steps[^1]);
    }

    [Fact]
    public void NextShowHidesTheButtonAndItsPanel()
    {
        Assert.Equal("\nSORFCanvas\nEnd\nConstant\n", Shown(ToStory2 + "Door NextShow"));
    }

    [Fact]
    public void HiddenButtonIsNotReached()
    {
        // Forest sits on the hidden Story panel, so Find misses it and the menu stays shown.
        string[] steps = Play("Forest Next The wolf waits.");
        Assert.EndsWith("no shown object Forest\n", steps[1]);
        Assert.StartsWith("\nSORFCanvas\nMenu\n", steps[2]);
    }

    [Fact]
    public void AdsReachTheActivity()
    {
        string[] steps = Play("Constant openInsert\nConstant openBanner\nConstant destroyBanner\nConstant openVideo 2");
        Assert.EndsWith("activity: openInsert()\n", steps[1]);
        Assert.EndsWith("activity: openBanner()\n", steps[2]);
        Assert.EndsWith("activity: destroyBanner()\n", steps[3]);
        Assert.EndsWith("activity: openVideo(2)\n", steps[4]);
    }

    [Fact]
    public void BillingReachesTheActivity()
    {
        string[] steps = Play("Constant pay 6\nConstant gameOver");
        Assert.EndsWith("activity: pay(6)\n", steps[1]);
        Assert.EndsWith("activity: gameOver()\n", steps[2]);
    }

    [Fact]
    public void NativeQueriesPrintTheActivitysAnswers()
    {
        // getStatus answers 1 because startup called changeState(1); each non-null answer prints
        // after "-> ".
        string[] steps = Play("Constant getStatus\nConstant getChannel\nConstant getReward\nConstant getOrder\nConstant setScene 5", "huawei");
        Assert.EndsWith("getStatus()\n-> 1\n", steps[1]);
        Assert.EndsWith("getChannel()\n-> huawei\n", steps[2]);
        Assert.EndsWith("getReward()\n-> False\n", steps[3]);
        Assert.EndsWith("getOrder()\n-> False\n", steps[4]);
        Assert.EndsWith("activity: setScene(5)\n", steps[5]);
    }
}
