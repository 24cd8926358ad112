/*
 * Checks game rules through the harness inherited from Play. Each test seeds PlayerPrefs before
 * calling Level or Start, so the scene starts from that saved state. It then runs named actions or
 * waits through Do and asserts on the returned screen text, PlayerPrefs, Time.timeScale or object
 * positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void ProgressIsNeverLoweredAndAnEarlierLevelIgnoresTheCheckpoint()
    {
        PlayerPrefs.SetInt("LevelId", 1);
        // A checkpoint is saved with ID 2 at (-9, -3); the asserts expect level 1 to keep LevelId
        // at 1 and place the player at the origin instead.
        PlayerPrefs.SetInt("ID", 2);
        PlayerPrefs.SetFloat("X", -9);
        PlayerPrefs.SetFloat("Y", -3);
        Level(1);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
        Assert.Equal(new Vector3(0, 0), At("PlayerController"));
    }

    [Fact]
    public void ASavedWorldBeyondTheButtonsUnlocksNothing()
    {
        // WorldId 2 lies past the world buttons, yet the first world and its first level must
        // still show their locks.
        PlayerPrefs.SetInt("WorldId", 2);
        Start();
        string screen = Do("MenuManager.OpenWorld", "LevelManager.OpenLevelsChoose 0");
        Assert.Contains("World1/Lock", screen);
        Assert.Contains("Level1/Lock", screen);
    }

    [Fact]
    public void TheFirstConsentAnswerStandsAndTheMenuIsOfferedOnce()
    {
        Start();
        // Two answers are clicked in a row; the asserts expect the first, Random, to stand,
        // leaving AdsConsent at 0.
        Do("wait 1.1", "GdprShowing.Random", "GdprShowing.Personalized");
        Assert.Equal(0, PlayerPrefs.GetInt("AdsConsent"));
        Assert.Equal(1, PlayerPrefs.GetInt("PA#1"));
        PlayerPrefs.DeleteAll();
        Start();
        Assert.Contains("Personalized ads?", Do("wait 1.1"));
        Start();
        Assert.DoesNotContain("Personalized ads?", Do("wait 1.1"));
        // An empty capture means no interstitial printed anything.
        Assert.Equal("", Output(() => Advertisements.Instance.ShowInterstitial()));
    }

    [Fact]
    public void ARewardedAdBeforeConsentPaysNothing()
    {
        Level(2);
        // No consent is saved, so no "ad:" line may appear and the gem count stays 0.
        Assert.DoesNotContain("ad:", Do("Canvas.ShopButton", "AdsManager.ShowRewardedAd"));
        Assert.Equal(0, Player.Gem);
    }

    [Fact]
    public void SavedBombsKeepTheirButtonAndEachHitCostsGems()
    {
        PlayerPrefs.SetInt("BombPlayer", 2);
        PlayerPrefs.SetInt("GemPlayer", 10);
        string screen = Level(2);
        Assert.Contains("ButtonBomb/BombText: 2", screen);
        Assert.DoesNotContain("RocketText", screen);
        Assert.Contains("ButtonBomb/BombText: 1", Do("ButtonBomb.ButtonBombGame"));
        // A hit of 2 is expected to take 10 gems to 9, empty Heart4 and leave Heart3 full.
        screen = Do("PlayerController.TakeDamage 2");
        Assert.Contains("Canvas/GemText: 9", screen);
        Assert.Contains("Heart3: heartFull", screen);
        Assert.Contains("Heart4: heartEmpty", screen);
    }

    [Fact]
    public void AShopOpenedOverAFrozenPauseClosesThePauseAndFreezesAgain()
    {
        Level(2);
        // The 0.5 s wait lets the pause freeze time before the shop opens.
        Do("Canvas.PauseButton", "wait 0.5");
        string screen = Do("Canvas.ShopButton");
        Assert.DoesNotContain("Paused", screen);
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ShopPanel", Host.Render());
    }

    [Fact]
    public void TheWaveStartsOnceAndTheIronSawWaitsForItsArena()
    {
        Level(2);
        Vector3 saw = At("IronSaw");
        Do("wait 1");
        // The saw must not move while its arena is unreached.
        Assert.Equal(saw, At("IronSaw"));
        Level(1);
        Walk("ButtonL", 0.78);
        Walk("ButtonUP", 12.78);
        Walk("ButtonR", 0.48);
        Walk("ButtonL", 0.48);
        Walk("ButtonR", 0.48);
        Do("wait 3");
        // Exactly two skeletons means the wave started once.
        Assert.Equal(2, Engine.Live().Count(g => g.name == "Skeleton"));
    }
}
