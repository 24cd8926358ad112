/*
 * Checks how a level is entered, left and restarted. A checkpoint saves its position under X and Y
 * in PlayerPrefs for a restart to use, the flag at the end of level 1 saves progress and fades
 * into level 2, and the finish of level 2 shows the win canvas. Further tests follow the camera,
 * the first-start intro and the ad rules, where an ad prints only after consent is saved and
 * interstitials show on alternate calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : Play
{
    [Fact]
    public void ACheckPointIsWhereARestartedLevelBegins()
    {
        Level(1);
        Walk("ButtonDown", 0.58);
        // 3 units down and 9 units left from the origin reach the checkpoint at (-9, -3), which
        // turns on and saves that spot.
        Assert.Contains("sprite CheckPoint [checkPointOn]", Walk("ButtonL", 1.78));
        Assert.Equal((-9f, -3f), (PlayerPrefs.GetFloat("X"), PlayerPrefs.GetFloat("Y")));
        Do("Canvas.RestartGame");
        // The restarted level puts the player at the saved checkpoint instead of the origin.
        Assert.Equal(new Vector3(-9, -3), At("PlayerController"));
    }

    [Fact]
    public void TheFlagFadesToTheNextLevelWhichTheMenuThenUnlocks()
    {
        // X and Y are set so that the check below shows the flag deleting the saved checkpoint.
        PlayerPrefs.SetFloat("X", 0);
        PlayerPrefs.SetFloat("Y", 0);
        Level(1, ads: true);
        Walk("ButtonUP", 1.98);
        string screen = Walk("ButtonR", 1.98);
        // At (10, 10) the flag stops the player and starts the fade; level 2 is loaded about a
        // second later.
        Assert.True(Player.StopMove);
        Assert.False(PlayerPrefs.HasKey("X"));
        Assert.Contains("ad: interstitial", screen);
        Assert.Equal("FadeOut", Find("LevelChanger").GetComponent<Animator>().state);
        Do("wait 1.1");
        Assert.StartsWith("[Level2]", Host.Render());
        // LevelId 1 is the saved progress, which the menu then reads to unlock Level2.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
        Assert.Contains("Level2/Label: 2", Do("Canvas.Menu", "MenuManager.OpenWorld", "LevelManager.OpenLevelsChoose 0"));
    }

    [Fact]
    public void TheFinishFlagEndsTheGameWithTheWinCanvas()
    {
        Level(2);
        Walk("ButtonUP", 4.38);
        // The same six shots that kill the boss in EnemyTests clear the way to the finish flag.
        for (int i = 0; i < 6; i++) Do("ButtonFire.ShotButtonGame", "wait 0.3");
        Do("wait 1");
        Walk("ButtonR", 1.18);
        Walk("ButtonUP", 0.28);
        // Touching the flag removes the player; two seconds later the timer is hidden and the win
        // canvas shows.
        Assert.Null(Player);
        string screen = Do("wait 2");
        Assert.DoesNotContain("Canvas/TimeText", screen);
        Assert.Contains("sound: Audio/Win", screen);
        Assert.Contains("FinishCanvas/Title: You finished the game!", screen);
    }

    [Fact]
    public void TheCameraFollowsThePlayerInsideTheWalls()
    {
        Level(2);
        Walk("ButtonUP", 0.38);
        Do("wait 0.02");
        // After 2 units up the camera is at the player's (0, 2), with z held at -13.
        Assert.Equal(new Vector3(0, 2, -13), At("Main Camera"));
        Walk("ButtonR", 1.98);
        Walk("ButtonDown", 2.38);
        // The player ends near (10, -10), but the camera stops at x = 12 - 80/9, about 3.11, and y
        // = -3, so both axes are held at the level's walls.
        Assert.Equal(new Vector3(12 - 80 / 9f, -3, -13), At("Main Camera"));
    }

    [Fact]
    public void TheIntroRunsOnTheFirstStartOnly()
    {
        string screen = Level(1, intro: true);
        Assert.Contains("sound: Audio/startPlayer", screen);
        Assert.DoesNotContain("Canvas/TimeText", screen);
        Do("wait 5.1");
        // The flag saved at the end of the intro's first part is what makes the later restart skip
        // it.
        Assert.Equal(1, PlayerPrefs.GetInt("startGame"));
        Assert.Contains("IntroCanvas/LoadingImage", Do("wait 3.5"));
        screen = Do("wait 16");
        Assert.Contains("sound: Audio/Music2", screen);
        Assert.Contains("Canvas/TimeText", screen);
        Assert.Contains("sprite StartEffect", screen);
        Assert.DoesNotContain("StartEffect", Do("wait 6"));
        screen = Do("Canvas.RestartGame");
        Assert.Contains("sound: Audio/Music2", screen);
        Assert.DoesNotContain("Intro", screen);
        Assert.DoesNotContain("StartEffect", screen);
    }

    [Fact]
    public void AdsShowOnlyAfterConsentAndEveryOtherInterstitial()
    {
        Level(2);
        // Without AdsConsent, neither the pause banner nor an interstitial request prints
        // anything.
        Assert.DoesNotContain("ad:", Do("Canvas.PauseButton", "Canvas.PauseButton", "AdsManager.ShowInterstilial"));
        Level(2, ads: true);
        Assert.Contains("ad: banner shown at BOTTOM", Do("Canvas.PauseButton"));
        Assert.Contains("ad: banner hidden", Do("Canvas.PauseButton"));
        string screen = Do("AdsManager.ShowInterstilial", "AdsManager.ShowInterstilial", "AdsManager.ShowInterstilial");
        // With the counter reset by Start, three requests show two interstitials, which fits the
        // first and the third being shown.
        Assert.Equal(2, Count(screen, "ad: interstitial"));
    }
}
