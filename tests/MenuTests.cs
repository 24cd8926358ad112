/*
 * Covers the main menu scene loaded by Play's Start: panel switching with a click sound at the
 * saved volume, level and world locks read from LevelId, the character carousel and shop, and the
 * ad consent dialog. Start resets the ads plug-in flag and the interstitial counter each time, so
 * calling it twice in one test imitates a fresh launch that only PlayerPrefs survive.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuSwitchesPanelsWithTheClickAndOpensLinks()
    {
        PlayerPrefs.SetFloat("Source.Volume", 0.3f);
        Time.timeScale = 0;
        string screen = Start();
        // Loading the menu sets time back to scale 1 even though the test left it at 0.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("sound: Audio/StartGamePlay (volume 0.3)", screen);
        Assert.Contains("StartPanel/Title: Main menu", screen);
        screen = Do("MenuManager.OpenWorld");
        Assert.Contains("sound: Audio/SoundButton (volume 0.3)", screen);
        Assert.Contains("WorldsChoosePanel/Title", screen);
        Assert.DoesNotContain("StartPanel/Title", screen);
        Assert.Contains("Character shop", Do("MenuManager.OpenShopMenu"));
        Assert.Contains("StartPanel/Title", Do("MenuManager.BackButton"));
        // The link buttons print the address they open rather than opening anything.
        Assert.Contains("open URL: https://games.example/more", Do("MenuManager.MoreGameButton"));
        Assert.Contains("open URL: https://policy.example/privacy", Do("ButtonClick.PrivacyPolicy"));
        Do("MenuManager.ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelSelectUnlocksTheSavedProgressAndLoadsLevels()
    {
        PlayerPrefs.SetInt("LevelId", 1);
        Start();
        string screen = Do("MenuManager.OpenWorld", "LevelManager.OpenLevelsChoose 0");
        Assert.Contains("Level1/Label: 1", screen);
        Assert.Contains("Level2/Label: 2", screen);
        Assert.DoesNotContain("Level2/Lock", screen);
        // LevelId 1 unlocks Level2 and the first world; the second world stays locked.
        Assert.DoesNotContain("World1/Lock", screen);
        Assert.Contains("World2/Lock", screen);
        screen = Do("LevelManager.OpenLevelsChoose 1");
        Assert.Contains("More levels soon", screen);
        Assert.DoesNotContain("Level1/Label", screen);
        // A line naming an object that is not there reports no active object instead of failing.
        Assert.Contains("no active object", Do("Nobody.Tap"));
        Do("LevelManager.Reset", "wait 0.1");
        // Reset deletes the saved progress, so Level2 is locked again, yet its button still loads
        // it.
        Assert.False(PlayerPrefs.HasKey("LevelId"));
        Assert.Contains("Level2/Lock", Do("MenuManager.OpenWorld", "LevelManager.OpenLevelsChoose 0"));
        Do("LevelManager.LevelButton 2");
        Assert.StartsWith("[Level2]", Host.Render());
    }

    [Fact]
    public void CarouselWrapsAroundAndSavesTheChoice()
    {
        Start();
        // Three characters in a ring: left from the first shows Character3, right returns to
        // Character1.
        Assert.Contains("CharacterManager/Character3", Do("CharacterManager.ToggleLeft"));
        Assert.Contains("CharacterManager/Character1", Do("CharacterManager.ToggleRight"));
        string screen = Do("CharacterManager.ToggleRight", "CharacterManager.SelectButton");
        // The second character is saved as index 1, and choosing it opens the world panel.
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
        Assert.Contains("WorldsChoosePanel/Title", screen);
    }

    [Fact]
    public void ShopSellsACharacterThatStaysBought()
    {
        PlayerPrefs.SetInt("GemPlayer", 110);
        Start();
        Do("MenuManager.OpenShopMenu");
        Assert.DoesNotContain("BuyButton/Label", Do("SelectCharacterManager.SelectItem 2"));
        // Character 2 needs more than 110 gems and shows no buy label; character 1 does.
        Assert.Contains("BuyButton/Label", Do("SelectCharacterManager.SelectItem 1"));
        Do("SelectCharacterManager.BuyItem");
        // Buying costs 100 gems (110 to 10) and selects the character at once.
        Assert.Equal(10, PlayerPrefs.GetInt("GemPlayer"));
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
        Start();
        string screen = Do("MenuManager.OpenShopMenu");
        Assert.Contains("G: 10", screen);
        Assert.DoesNotContain("Card2/locked", screen);
        // After a fresh Start the bought card stays unlocked and the next one stays locked.
        Assert.Contains("Card3/locked", screen);
        Do("SelectCharacterManager.SelectItem 2", "SelectCharacterManager.BuyItem");
        Assert.Equal(10, PlayerPrefs.GetInt("GemPlayer"));
        // With 10 gems the purchase fails and nothing changes.
        Assert.Contains("Card3/locked", Host.Render());
    }

    [Fact]
    public void AdConsentIsAskedOnceAndStartsTheAds()
    {
        Start();
        Assert.DoesNotContain("Personalized ads?", Do("wait 0.5"));
        // The consent dialog shows between 0.5 and 1.1 s after the menu loads.
        Assert.Contains("Personalized ads?", Do("wait 0.6"));
        // Before consent, the interstitial prints nothing.
        Assert.Equal("", Output(() => Advertisements.Instance.ShowInterstitial()));
        Assert.DoesNotContain("Personalized ads?", Do("GdprShowing.Personalized"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdsConsent"));
        Assert.Contains("ad: interstitial", Output(() => Advertisements.Instance.ShowInterstitial()));
        Start();
        Assert.Contains("ad: interstitial", Output(() => Advertisements.Instance.ShowInterstitial()));
        // On the next launch, consent comes from PlayerPrefs: ads work and the dialog is not shown
        // again.
        Assert.DoesNotContain("Personalized ads?", Do("wait 1.2"));
    }
}
