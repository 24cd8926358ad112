/*
 * Drives each enemy and hazard of levels 1 and 2 through the Play helpers. A test loads a level,
 * walks the player to a fixed spot, lets game time pass with wait lines and then checks health,
 * positions, animator states, printed sounds and sprites, and which objects can still be found.
 * Walk durations are picked so that, starting from the origin at 5 units a second plus 0.1 for the
 * release frame, the player lands on exact coordinates. Play's constructor clears PlayerPrefs
 * before every test, and the tests run one at a time because they share the static engine and
 * scene state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Counts every live object with exactly this name, unlike Find, which returns at most one;
    /// used where a wave or an attack should leave a known number of copies.
    /// </summary>
    static int Alive(string name) => Engine.Live().Count(g => g.name == name);

    [Fact]
    public void TheSkeletonWalksInRangeLungesOnACooldownAndIsLeftBehind()
    {
        // Starting at the origin, these two walks end near (-8, 11.5): 2.28 s up gives 11.4 + 0.1
        // = 11.5 and 1.58 s left gives 8.
        Level(1);
        Walk("ButtonUP", 2.28);
        Walk("ButtonL", 1.58);
        Do("wait 1");
        Assert.Equal(4, Player.Health);
        Assert.True(At("Skeleton").y < 14);
        // The second hit arrives between 1 and 2.5 seconds after the start, so the lunge waits on
        // a cooldown rather than striking every frame the player is in range.
        Do("wait 1.5");
        Assert.Equal(3, Player.Health);
        Walk("ButtonR", 0.58);
        // Going 3 units right and then 16.1 units up moves the player well past the skeleton,
        // after which it is no longer found.
        Walk("ButtonUP", 3.2);
        Assert.Null(Find("Skeleton"));
    }

    [Fact]
    public void ThePumpkinClosesInAndItsAttackFiresBulletsAtThePlayer()
    {
        Level(2);
        Do("wait 0.5");
        Assert.NotNull(Find("EnemyBullet"));
        // After half a second the pumpkin is already below y 70, so it moves toward the player
        // from the start without waiting for the player to come near.
        Assert.True(At("Pumpkin").y < 70);
        string screen = Do("wait 18");
        Assert.Contains("sound: Audio/playerHit", screen);
        Assert.True(Player.Health < 5);
    }

    [Fact]
    public void TheGhostRoamsNearThePlayerAndItsAttackSpawnsAnAttacker()
    {
        Level(1);
        // 6.38 s up ends at y 32; the ghost's position is sampled before the player moves 4 units
        // right so that its roaming shows as a change.
        Walk("ButtonUP", 6.38);
        Vector3 start = At("Ghost");
        Walk("ButtonR", 0.78);
        Do("wait 4");
        Assert.NotEqual(start, At("Ghost"));
        Assert.True(Alive("Skeleton") > 0);
    }

    [Fact]
    public void TheBomberExplodesOnTouch()
    {
        Level(1);
        Walk("ButtonUP", 2.58);
        // From (0, 13) a 0.1 s press moves the player only the 0.6 units needed to touch the
        // bomber, which then costs two hearts at once (5 to 3).
        string screen = Walk("ButtonL", 0.1);
        Assert.Contains("sound: Audio/Boom", screen);
        Assert.Equal("bomber", Find("BombEnemy").GetComponent<Animator>().state);
        Assert.Equal(3, Player.Health);
        Do("wait 0.7");
        // The bomber is gone 0.7 s later, so its explosion animation ends by removing it.
        Assert.Null(Find("BombEnemy"));
    }

    [Fact]
    public void TheCannonTurnsToThePlayerInRangeAndFiresOnAnInterval()
    {
        Level(1);
        Walk("ButtonUP", 4.78);
        // At (0, 24) the cannon has not fired yet; the next 4 units right bring the player into
        // its range.
        Assert.Null(Find("EnemyBullet"));
        string screen = Walk("ButtonR", 0.78);
        Assert.Equal(1, Count(screen, "sound: Audio/CannonShot"));
        // Rotating the unit x vector by the cannon's rotation gives x near -1, so its local +x
        // axis now points along world -x; the last argument is the decimal precision.
        Assert.Equal(-1, (Find("Cannon").transform.rotation * new Vector3(1, 0)).x, 2);
        // Exactly one more shot within 2 seconds shows the fixed firing interval.
        Assert.Equal(1, Count(Do("wait 2"), "sound: Audio/CannonShot"));
        Assert.True(Player.Health < 5);
    }

    [Fact]
    public void ThePatrolEnemyPatrolsUntilItSeesThePlayerThenChases()
    {
        Level(1);
        Vector3 start = At("PatrolSkeleton");
        Walk("ButtonUP", 4.78);
        // The patrol enemy has moved while the player was still far away, and its animator stays
        // in Idle while it patrols.
        Assert.NotEqual(start, At("PatrolSkeleton"));
        Assert.Equal("Idle", Find("PatrolSkeleton").GetComponent<Animator>().state);
        Walk("ButtonL", 1.38);
        Animator patrol = Find("PatrolSkeleton").GetComponent<Animator>();
        // Polls in 0.2 s steps for at most 10 seconds of game time, so the test does not depend on
        // exactly when the enemy notices the player 7 units to the left.
        for (int i = 0; i < 50 && patrol.state != "Chase"; i++) Do("wait 0.2");
        Assert.Equal("Chase", patrol.state);
    }

    [Fact]
    public void TheSpecialAreaWakesItsEnemyWhichShootsFourWaysAndLeavesAGemBox()
    {
        Level(1);
        Assert.Null(Find("DoorL"));
        string screen = Walk("ButtonUP", 9.18);
        Assert.Contains("sound: Audio/special", screen);
        // Entering the area at y 46 plays the special sound, and half a second later the DoorL
        // sprite is on screen, closing the area while its enemy is active.
        Assert.Contains("sprite DoorL", Do("wait 0.5"));
        Assert.Equal(4, Alive("SpecialBullet"));
        // Four shots, each followed by the 0.3 s that firing needs between shots, are enough to
        // kill the special enemy.
        for (int i = 0; i < 4; i++) Do("ButtonFire.ShotButtonGame", "wait 0.3");
        Do("wait 1");
        Assert.Null(Find("EnemySpecial"));
        Assert.Null(Find("Block"));
        // Killing the enemy removes the Block and leaves two gem boxes.
        Assert.Equal(2, Alive("BoxGem"));
        Assert.True(Player.Health < 5);
    }

    [Fact]
    public void TheBossSpawnsAnEnemyPerHitTurnsToStage2AndLeavesTheFlag()
    {
        Level(2);
        Assert.Contains("sound: Audio/Boss", Do("wait 2.1"));
        Walk("ButtonUP", 5.76);
        Assert.Equal(4, Player.Health);
        // The player goes up 28.9, takes one hit, then comes back 6.9 to y 22; a zero-second walk
        // up only turns the gun upward before firing at the boss.
        Walk("ButtonDown", 1.36);
        Walk("ButtonUP", 0);
        Do("ButtonFire.ShotButtonGame", "wait 0.8");
        Assert.Equal("Shake", Find("CameraShake").GetComponent<Animator>().state);
        Assert.Equal(1, Alive("Skeleton"));
        Do("ButtonFire.ShotButtonGame", "wait 0.3", "ButtonFire.ShotButtonGame", "wait 0.8");
        Assert.Equal("Stage2", Find("Boss").GetComponent<Animator>().state);
        for (int i = 0; i < 3; i++) Do("ButtonFire.ShotButtonGame", "wait 0.3");
        string screen = Do("wait 0.5");
        Assert.Null(Find("Boss"));
        Assert.NotNull(Find("BossDeath"));
        // FlagFinich is the sprite name exactly as the game prints it.
        Assert.Contains("sprite FlagFinich", screen);
        Assert.Equal(5, Alive("Skeleton"));
    }

    [Fact]
    public void SawsHurtOnTouchTheSingleSawWakesAndSpikesSound()
    {
        Level(1);
        Walk("ButtonUP", 6.78);
        // The rotation is sampled so that a later change shows the saw is spinning.
        Quaternion turned = Find("Saw").transform.rotation;
        Walk("ButtonL", 1.58);
        Assert.Equal(4, Player.Health);
        Assert.NotEqual(turned, Find("Saw").transform.rotation);
        Walk("ButtonR", 1.58);
        // The player goes back 8 units right, then 6 units up to y 40, where the blade stays still
        // for a second until the player comes 6.6 units closer.
        Walk("ButtonUP", 1.18);
        Vector3 blade = At("SawBlade");
        Do("wait 1");
        Assert.Equal(blade, At("SawBlade"));
        Walk("ButtonR", 1.3);
        Do("wait 1");
        Assert.NotEqual(blade, At("SawBlade"));
        // Once it wakes, the single saw's collider is switched off.
        Assert.False(Find("SawSingle").GetComponent<BoxCollider2D>().enabled);
        Level(2);
        // The spike sound in level 2 plays within about 5 seconds without any input.
        Assert.Contains("sound: Audio/spike", Do("wait 5.1"));
    }

    [Fact]
    public void TheIronBarArenaClosesSpawnsItsWaveAndOpensAfterItsTimer()
    {
        Level(2);
        Walk("ButtonL", 0.78);
        Walk("ButtonUP", 9.98);
        string screen = Walk("ButtonR", 0.48);
        // Colsed is the animator state name as the game spells it; the player stands at (-1.5, 50)
        // inside the arena.
        Assert.Equal("Colsed", Find("ironBarEnemy").GetComponent<Animator>().state);
        Assert.Contains("sprite IronWall", screen);
        Vector3 saw = At("IronSaw");
        Do("wait 1.2");
        // 1.2 s after the bars close, the wave of two skeletons is out and the arena saw has
        // moved.
        Assert.Equal(2, Alive("Skeleton"));
        Assert.NotEqual(saw, At("IronSaw"));
        Do("wait 0.6");
        Assert.Null(Find("IronWall"));
        Assert.NotNull(Find("DoorSwitch"));
        // 10.5 s more runs out the arena timer, which removes the switch and the bar saw.
        Do("wait 10.5");
        Assert.Null(Find("DoorSwitch"));
        Assert.Null(Find("SawIronBar"));
    }

    [Fact]
    public void IronBarsMoveAndTheSwitchOpensItsGateOnEntry()
    {
        Level(2);
        Walk("ButtonL", 0.78);
        Walk("ButtonUP", 3.98);
        Walk("ButtonL", 0.28);
        // At (-5.5, 20) the moving bars play ironMove and their collider is off, so they can be
        // passed in that state.
        Assert.Equal("ironMove", Find("Bars").GetComponent<Animator>().state);
        Assert.False(Find("IronBarMove").GetComponent<BoxCollider2D>().enabled);
        // Reloading level 2 puts the player back at the origin for the second route, 8 right and
        // 38 up, onto the switch.
        Level(2);
        Walk("ButtonR", 1.58);
        Walk("ButtonUP", 7.58);
        Assert.Equal("switch", Find("Switch").GetComponent<Animator>().state);
        Assert.Equal("Open", Find("IronGate").GetComponent<Animator>().state);
    }

    [Fact]
    public void TheWaveLeavesAKeyThatOpensTheDoor()
    {
        Level(1);
        Walk("ButtonL", 0.78);
        Walk("ButtonUP", 12.78);
        Walk("ButtonR", 0.48);
        Do("wait 2.1");
        Assert.Equal(2, Alive("Skeleton"));
        // The key appears, with its sound, about 7 seconds after the wave begins.
        string screen = Do("wait 5.1");
        Assert.Contains("sound: Audio/Key", screen);
        float keyX = At("Key").x;
        Walk("ButtonUP", 0.78);
        // The key's x decides the route: from (-1.5, 68) it lies either 2.5 units left or 5.5
        // units right.
        screen = keyX < 0 ? Walk("ButtonL", 0.48) : Walk("ButtonR", 1.08);
        Assert.Contains("sound: Audio/pickup", screen);
        Do("wait 0.5");
        Assert.Null(Find("Door"));
        Assert.Null(Find("Key"));
    }

    [Fact]
    public void BoxesCrackPerBulletBreakAndTheMovingBoxTakesItsParent()
    {
        Level(2);
        Walk("ButtonR", 0.98);
        Walk("ButtonUP", 0);
        // The player at (5, 0.1) faces up toward the box at (5, 3); each bullet takes the box one
        // step, cracked and then broken, and each hit leaves an Explosion.
        Assert.Contains("sprite Box [boxCracked] at (5, 3)", Do("ButtonFire.ShotButtonGame", "wait 0.3"));
        Assert.NotNull(Find("Explosion"));
        Assert.Contains("sprite Box [boxBroken] at (5, 3)", Do("ButtonFire.ShotButtonGame", "wait 0.3"));
        // The third bullet removes the broken box, so its sprite is gone from the screen.
        Assert.DoesNotContain("sprite Box [boxBroken]", Do("ButtonFire.ShotButtonGame", "wait 0.3"));
        Transform movingBox = Find("MovingBox").transform.GetChild(0);
        Vector3 moving = movingBox.position;
        Walk("ButtonR", 0.28);
        Walk("ButtonDown", 0.2);
        // Walking into the moving box pushes its child away from where it stood.
        Assert.NotEqual(moving, movingBox.position);
        // Keeps firing for up to 30 shots until the moving box is destroyed, then checks that its
        // PointA went with it.
        for (int i = 0; i < 30 && Find("MovingBox") != null; i++) Do("ButtonFire.ShotButtonGame", "wait 0.3");
        Assert.Null(Find("MovingBox"));
        Assert.Null(Find("PointA"));
    }

    [Fact]
    public void TheFlameGunBreaksBoxes()
    {
        Level(2);
        // At (-3, -6) the player picks up Gun4; 8 units right and 8 up then place it at (5, 2),
        // under the box.
        Walk("ButtonDown", 1.18);
        Walk("ButtonL", 0.58);
        Assert.NotNull(Find("Gun4"));
        Walk("ButtonR", 1.58);
        Walk("ButtonUP", 1.58);
        // A single shot with no wait already removes the box and leaves a Flame object.
        Assert.DoesNotContain("sprite Box at (5, 3)", Do("ButtonFire.ShotButtonGame"));
        Assert.NotNull(Find("Flame"));
    }
}
