/*
 * Exercises the player's controls and pickups in levels 1 and 2 through typed lines and the
 * printed screen. The touch button states, keyboard axes, facing index and gun rotation are
 * checked first; then firing, bombs, rockets, damage, gems, the timer, pause, the shop, rewarded
 * ads, the sound toggle, restart and timed power-ups. Positions follow from Play's Walk, which
 * starts at the origin and moves 5 units a second plus 0.1 for the release frame. Several checks
 * read PlayerPrefs right after an action, so the game saves such values as soon as they change.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void TouchButtonsAndKeysMoveAndTurnThePlayer()
    {
        Level(2);
        TouchButton up = Find("ButtonUP").GetComponent<TouchButton>();
        Do("ButtonUP.PressDown");
        // A button goes from PressedDown on its first frame to Held while it stays down, then to
        // Released, and back to None one frame after release.
        Assert.Equal(InputManager.ButtonState.PressedDown, up.CurrentState);
        Do("wait 0.2");
        Assert.Equal(InputManager.ButtonState.Held, up.CurrentState);
        Do("ButtonUP.Release");
        Assert.Equal(InputManager.ButtonState.Released, up.CurrentState);
        Do("wait 0.02");
        Assert.Equal(InputManager.ButtonState.None, up.CurrentState);
        Assert.Equal(2, Player.Index);
        // 0.2 s held gives 1.0 unit, and the release frame adds 0.1, so y is 1.1 to two decimals.
        Assert.Equal(1.1f, At("PlayerController").y, 2);

        Walk("ButtonL", 0.2);
        // Index numbers the facing as the assertions show it: 0 right, 1 left, 2 up, 3 down.
        Assert.Equal(1, Player.Index);
        // Rotating the unit up vector by the gun's rotation gives x near -1, so the gun points
        // left after the player turns left.
        Assert.Equal(-1, (GameObject.FindGameObjectWithTag("Weapon").transform.rotation * new Vector3(0, 1)).x, 2);
        Walk("ButtonDown", 0.2);
        Assert.Equal(3, Player.Index);
        // Facing down puts the jet fire at sorting order 1 and plays the move-down animation.
        Assert.Equal(1, Find("JetFire").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal("PlayerMoveDown", Find("Player1").GetComponent<Animator>().state);

        Do("axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "wait 0.1");
        Assert.Equal(0, Player.Index);
        Assert.Equal(1, (GameObject.FindGameObjectWithTag("Weapon").transform.rotation * new Vector3(0, 1)).x, 2);
        Assert.Equal("moveGun", Find("Player1").GetComponent<Animator>().state);
        // The player was at x -1.1 after the left walk; 0.4 s at full horizontal axis adds 2.0,
        // giving 0.9, and setting the axis to 0 stops the player with no extra release step.
        Assert.Equal(0.9f, At("PlayerController").x, 1);

        // A press and a release that the UI delivers after the button's Update, as the event system may.
        var late = new GameObject("EventSystem").AddComponent<LateEvent>();
        // The press is made from another object's Update, which may run after the button's own
        // Update in the same frame; the state must still read PressedDown afterward rather than
        // being skipped.
        late.action = up.PressDown;
        Do("wait 0.04");
        Assert.Equal(InputManager.ButtonState.PressedDown, up.CurrentState);
        late.action = up.Release;
        Do("wait 0.04");
        Assert.Equal(InputManager.ButtonState.Released, up.CurrentState);
    }

    /// <summary>
    /// Runs a queued action once from its own Update, as an event system that fires after the
    /// button has updated in that frame.
    /// </summary>
    class LateEvent : MonoBehaviour
    {
        public System.Action action;

        void Update()
        {
            action?.Invoke();
            // Cleared after the call so that each queued action fires in only one frame.
            action = null;
        }
    }

    [Fact]
    public void FireShootsOnACooldownAndBulletsExplodeAtTheEndOfTheirLife()
    {
        Level(2);
        string shots = Do("ButtonFire.ShotButtonGame", "ButtonFire.ShotButtonGame");
        // Two presses in the same step give one shot and one bullet, because the gun has a
        // cooldown; 0.3 s later it fires again.
        Assert.Equal(1, Count(shots, "sound: Audio/GunShot"));
        Assert.Equal(1, Count(shots, "sprite Bullet"));
        Assert.Contains("sound: Audio/GunShot", Do("wait 0.3", "ButtonFire.ShotButtonGame"));
        Assert.Null(Find("Explosion"));
        // A bullet explodes only when its life ends; no explosion shows yet, and 1.1 s later the
        // bullet is gone and an Explosion has appeared.
        Do("wait 1.1");
        Assert.NotNull(Find("Explosion"));
        Assert.Null(Find("Bullet"));
    }

    [Fact]
    public void ABombIsPickedUpDroppedAndKillsAnEnemy()
    {
        Level(1);
        Walk("ButtonUP", 0.58);
        string screen = Walk("ButtonL", 0.58);
        Assert.Contains("sound: Audio/pickup", screen);
        Assert.Contains("ButtonBomb/BombText: 1", screen);
        // The pickup at (-3, 3) raises the saved bomb count to 1 and shows it on the bomb button.
        Assert.Equal(1, PlayerPrefs.GetInt("BombPlayer"));
        Walk("ButtonUP", 1.58);
        Walk("ButtonL", 0.98);
        screen = Do("ButtonBomb.ButtonBombGame");
        // The player is at (-8, 11) after walking 8 up and 5 left, and the bomb is dropped there;
        // using the last bomb hides the counter and saves 0.
        Assert.Contains("sprite Bomb at (-8, 11)", screen);
        Assert.DoesNotContain("BombText", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("BombPlayer"));
        screen = Do("wait 1");
        Assert.Contains("sound: Audio/Boom", screen);
        Assert.Contains("sprite EnemyDeath", screen);
        // The blast kills the nearby enemy, which pays one gem.
        Assert.Contains("Canvas/GemText: 1", screen);
    }

    [Fact]
    public void ARocketIsPickedUpAndFiredAlongTheGun()
    {
        Level(1);
        Walk("ButtonUP", 0.58);
        string screen = Walk("ButtonL", 1.18);
        Assert.Contains("ButtonRocket/RocketText: 1", screen);
        screen = Do("ButtonRocket.ButtonRocketGame", "wait 0.5");
        Assert.DoesNotContain("RocketText", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("RocketPlayer"));
        // The player stands at x -9 facing left, so a rocket fired along the gun is past that
        // point within half a second.
        Assert.True(At("Rocket").x < -9);
        Assert.Contains("sound: Audio/Boom", Do("wait 1.6"));
        Assert.Null(Find("Rocket"));
    }

    [Fact]
    public void DamageEmptiesHeartsAndDeathShowsGameOverOnce()
    {
        Level(2, ads: true);
        string screen = Do("PlayerController.TakeDamage 1");
        Assert.Contains("sound: Audio/playerHit", screen);
        // Hearts empty from the highest number down, so one point of damage empties Heart5 and
        // leaves Heart4 full.
        Assert.Contains("Heart5: heartEmpty", screen);
        Assert.Contains("Heart4: heartFull", screen);
        Assert.Contains("Canvas/GemText: 0", screen);
        Walk("ButtonL", 1.78);
        // Walking 9 units left from the origin restores health to 5.
        Assert.Equal(5, Player.Health);
        screen = Do("PlayerController.TakeDamage 5");
        Assert.Contains("ad: interstitial", screen);
        Assert.Null(Player);
        Assert.NotNull(Find("PlayerDeath"));
        // Death removes the player, leaves a PlayerDeath object and shows an interstitial, but the
        // game over panel only comes two seconds later.
        Assert.DoesNotContain("Game over", screen);
        screen = Do("wait 2");
        Assert.Contains("GameOverPanel/Title: Game over", screen);
        Assert.Contains("sound: Audio/GameOver", screen);
        // A second interstitial request straight after the first is skipped, because they are
        // shown on alternate calls.
        Assert.DoesNotContain("ad: interstitial", Do("Canvas.GameOver", "wait 2.1"));
    }

    [Fact]
    public void GemsAndTheGemBoxPayOnceAndAreSaved()
    {
        PlayerPrefs.SetInt("GemPlayer", 2);
        Level(1);
        string screen = Walk("ButtonL", 0.58);
        Assert.Contains("sound: Audio/Gem", screen);
        // Starting from 2 saved gems, the gem 3 units left pays 5 (7) and the gem box 3 units
        // further pays 10 (17).
        Assert.Contains("Canvas/GemText: 7", screen);
        screen = Walk("ButtonL", 0.6);
        Assert.Contains("sound: Audio/GemBox", screen);
        Assert.Contains("Canvas/GemText: 17", screen);
        Assert.Equal("Open", Find("BoxGem").GetComponent<Animator>().state);
        Walk("ButtonR", 0.3);
        // Walking back over the opened box pays nothing again, and the total is saved at once.
        Assert.Contains("Canvas/GemText: 17", Walk("ButtonL", 0.3));
        Assert.Equal(17, PlayerPrefs.GetInt("GemPlayer"));
        Do("wait 5");
        Assert.Null(Find("BoxGem"));
    }

    [Fact]
    public void TheTimerWarnsOnceAddsTimeAndEndsTheGame()
    {
        Level(1);
        string screen = Do("wait 179.5");
        // After 179.5 s of a 200 s level, about 20 s remain; the clock turns red and the warning
        // ping sounds once, not on every following second.
        Assert.Contains("TimeText: Time: 20 (red)", screen);
        Assert.Equal(1, Count(screen, "sound: Audio/pingTime"));
        Assert.DoesNotContain("pingTime", Do("wait 1"));
        Walk("ButtonUP", 0.58);
        screen = Walk("ButtonL", 1.78);
        // The check matches any value in the sixties, so the time pickup at (-9, 3) lifted the
        // clock above the 20-second warning line and cleared the red.
        Assert.Contains("TimeText: Time: 6", screen);
        Assert.DoesNotContain("(red)", screen);
        // About 49 s later the clock is back under the warning line and pings again; 22 s after
        // that the time is out.
        Assert.Contains("pingTime", Do("wait 49"));
        Assert.Contains("Game over", Do("wait 22"));
    }

    [Fact]
    public void PauseFreezesTimeAndTheSliderSetsTheVolume()
    {
        Level(2, ads: true);
        string screen = Do("Canvas.PauseButton");
        Assert.Contains("sound: Audio/SoundButton (volume 1)", screen);
        Assert.Contains("ad: banner shown at BOTTOM", screen);
        Assert.Contains("PausePanel/Title: Paused", screen);
        Assert.Contains("slider PausePanel/Volume: 1", screen);
        Do("wait 0.3");
        // The pause takes effect after a short wait, not on the press itself.
        Assert.Equal(0, Time.timeScale);
        Do("Volume.value 0.3");
        // Moving the slider saves the new volume at once, and later button sounds play at that
        // volume.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Source.Volume"));
        screen = Do("Canvas.PauseButton");
        // Closing the pause panel plays no button sound.
        Assert.DoesNotContain("sound:", screen);
        Assert.Contains("ad: banner hidden", screen);
        Assert.DoesNotContain("Paused", screen);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("sound: Audio/SoundButton (volume 0.3)", Do("Canvas.ShopButton"));

        // With the pause opened, the shop button replaces the pause panel with the shop.
        Do("wait 0.5", "Canvas.PauseButton", "wait 0.5");
        screen = Do("Canvas.ShopButton");
        Assert.DoesNotContain("Paused", screen);
        Assert.Contains("ShopPanel", screen);
        // Closing the shop, then opening and closing the pause, must still leave time running.
        Do("Canvas.ShopButton", "Canvas.PauseButton", "Canvas.PauseButton", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheShopSellsEachItemOnceItIsAffordable()
    {
        PlayerPrefs.SetInt("GemPlayer", 300);
        Level(2, ads: true);
        string screen = Do("Canvas.ShopButton", "wait 0.3");
        Assert.Contains("ShopPanel/GemShopText: G: 300", screen);
        Assert.Contains("ad: banner shown", screen);
        Assert.Equal(0, Time.timeScale);
        screen = Do("Canvas.SelectItem 0", "Canvas.BuyItem");
        Assert.Contains("sprite Gun2", screen);
        Assert.DoesNotContain("ShopPanel", screen);
        Assert.Equal(1, Time.timeScale);
        // Item 0 costs 40 gems (300 to 260), gives Gun2, closes the shop and resumes time.
        Assert.Equal(260, PlayerPrefs.GetInt("GemPlayer"));
        Do("Canvas.ShopButton", "Canvas.SelectItem 1", "Canvas.BuyItem");
        Assert.Equal(260, Player.Gem);
        Do("Canvas.ShopButton", "Canvas.ShopButton", "Canvas.SelectItem 4", "Canvas.BuyItem");
        // Item 1 and item 4 (health at full) charge nothing, so no purchase takes place.
        Assert.Equal(260, Player.Gem);
        Do("Canvas.ShopButton", "Canvas.ShopButton", "Canvas.SelectItem 5", "Canvas.BuyItem");
        Do("Canvas.ShopButton", "Canvas.SelectItem 6", "Canvas.BuyItem");
        screen = Do("Canvas.ShopButton", "Canvas.SelectItem 7", "Canvas.BuyItem");
        Assert.Contains("BombText: 1", screen);
        Assert.Contains("RocketText: 1", screen);
        Assert.Contains("TimeText: Time: 24", screen);
        // Items 5, 6 and 7 together cost 21 gems (260 to 239) and add a bomb, a rocket and time.
        Assert.Contains("Canvas/GemText: 239", screen);
        Do("PlayerController.TakeDamage 1", "Canvas.ShopButton", "Canvas.SelectItem 4", "Canvas.BuyItem");
        Assert.Equal(5, Player.Health);
        // After one point of damage, item 4 restores health to 5 and charges 21 gems, so it sells
        // only when health is below full.
        Assert.Equal(218, PlayerPrefs.GetInt("GemPlayer"));
        Do("wait 0.5");
        Assert.Equal(1, Time.timeScale);
        // Opening and closing the shop twice must leave time running at scale 1.
        Do("Canvas.ShopButton", "Canvas.ShopButton", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TooFewGemsBuyNothingAndARewardedAdPays100()
    {
        PlayerPrefs.SetInt("GemPlayer", 30);
        Level(2, ads: true);
        string screen = Do("Canvas.ShopButton", "Canvas.SelectItem 2", "Canvas.BuyItem");
        Assert.DoesNotContain("ShopPanel", screen);
        Assert.DoesNotContain("Gun4", screen);
        // With 30 gems the purchase fails, the shop closes and no gems are taken.
        Assert.Equal(30, Player.Gem);
        screen = Do("Canvas.ShopButton", "AdsManager.ShowRewardedAd");
        Assert.Contains("ad: rewarded video watched", screen);
        Assert.Contains("ShopPanel/GemShopText: G: 130", screen);
        Assert.Contains("Canvas/GemText: 130", screen);
        // The rewarded ad adds 100 gems, updates both counters and saves the total.
        Assert.Equal(130, PlayerPrefs.GetInt("GemPlayer"));
    }

    [Fact]
    public void TheSoundToggleIsSavedAndRestored()
    {
        Level(1);
        // Turning the toggle off silences the pause button's click and saves 0 under toggle.
        Assert.DoesNotContain("sound:", Do("ToggleSound.isOn 0", "Canvas.PauseButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("toggle"));
        string screen = Do("Canvas.RestartGame");
        Assert.Contains("toggle Canvas/ToggleSound: off", screen);
        // After a restart the toggle reads off again and the audio listener is paused.
        Assert.True(AudioListener.pause);
        Assert.Contains("sound: Audio/SoundButton", Do("ToggleSound.isOn 1", "Canvas.PauseButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("toggle"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMenuLeavesIt()
    {
        Level(2, ads: true);
        Do("Canvas.PauseButton", "wait 1");
        string screen = Do("Canvas.RestartGame");
        Assert.StartsWith("[Level2]", Host.Render());
        // Restart from the paused state resets time to scale 1 and the level clock to 200.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Time: 200", screen);
        screen = Do("Canvas.Menu");
        Assert.Contains("ad: banner hidden", screen);
        Assert.StartsWith("[Menu]", Host.Render());
    }

    [Fact]
    public void AWeaponPickupSwapsTheGunFor50Seconds()
    {
        Level(1);
        Walk("ButtonDown", 0.58);
        Walk("ButtonL", 0.58);
        string screen = Do("ButtonFire.ShotButtonGame");
        // From (-3, -3), Gun3 fires twice per shot, with two sounds and two bullets.
        Assert.Equal(2, Count(screen, "sound: Audio/Gun3Shot"));
        Assert.Equal(2, Count(screen, "sprite Bullet"));
        Walk("ButtonDown", 0.58);
        Assert.NotNull(Find("Gun3"));
        // Walking onto the Gun4 pickup at (-3, -6) keeps Gun3, so a held pickup gun is not
        // replaced.
        Assert.Null(Find("Gun4"));
        Do("wait 50");
        Assert.Null(Find("Gun3"));
        // 50 s later Gun3 is gone and the default shot sound is back.
        Assert.Contains("sound: Audio/GunShot", Do("ButtonFire.ShotButtonGame"));
    }

    [Fact]
    public void TheBarrierStopsDamageAndHurtsEnemiesFor30Seconds()
    {
        Level(1);
        Walk("ButtonDown", 0.58);
        Walk("ButtonL", 1.18);
        Assert.Contains("sprite Barrier", Do("PlayerController.TakeDamage 1"));
        // The barrier picked up at (-6, -3) takes the damage, so health stays 5.
        Assert.Equal(5, Player.Health);
        Walk("ButtonUP", 2.98);
        // From (-6, 12) one unit to the left brings the barrier against an enemy, which it kills.
        Walk("ButtonL", 0.18);
        string screen = Do("wait 1");
        Assert.Contains("sound: Audio/hit", screen);
        Assert.Contains("sprite EnemyDeath", screen);
        Do("wait 27");
        // About 30 s after the pickup, counting the walks, the barrier is gone.
        Assert.Null(Find("Barrier"));
    }

    [Fact]
    public void ShotEnemiesShakeTheCameraDieAndPayAGem()
    {
        Level(1);
        Walk("ButtonUP", 2.18);
        Walk("ButtonL", 1.58);
        Walk("ButtonUP", 0);
        Do("ButtonFire.ShotButtonGame", "wait 0.2");
        // The first hit only shakes the camera; the skeleton needs a second hit to die.
        Assert.Equal("Shake", Find("CameraShake").GetComponent<Animator>().state);
        Assert.NotNull(Find("Skeleton"));
        string screen = Do("wait 0.1", "ButtonFire.ShotButtonGame", "wait 0.3");
        Assert.Null(Find("Skeleton"));
        Assert.Contains("sprite EnemyDeath", screen);
        Assert.Contains("Canvas/GemText: 1", screen);
        // The EnemyDeath effect removes itself within 10 seconds.
        Do("wait 10");
        Assert.Null(Find("EnemyDeath"));
    }
}
