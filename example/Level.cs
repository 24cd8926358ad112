// The two levels of the game, built by one function as Unity's level scenes would hold them (see Scenes.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Adds a SpriteRenderer with a new Art sprite named after the given string, or after the
    /// object's own name when none is given. It returns the object so calls chain, as in
    /// Obj("Bullet").Show().Box(0.3f).
    /// </summary>
    static GameObject Show(this GameObject g, string sprite = null)
    {
        // With Show("checkPointOff") on an object named CheckPoint, the sprite is named
        // checkPointOff, which Host.Render prints in brackets because it differs from the object's
        // name.
        g.Add<SpriteRenderer>(new { sprite = Art(sprite ?? g.name) });
        return g;
    }

    /// <summary>
    /// Adds a square BoxCollider2D of side size. In the engine's overlap test two boxes touch when
    /// their centres are closer than half the sum of their sizes on both axes, so a size-1 player
    /// and a size-0.5 pickup touch within 0.75.
    /// </summary>
    static GameObject Box(this GameObject g, float size = 1)
    {
        g.Add<BoxCollider2D>(new { size = new Vector2(size, size) });
        return g;
    }

    /// <summary>
    /// Adds an Animator whose state starts at entry and appends each (condition, state) pair to its
    /// transitions. It returns the Animator, not the object, so any further chained call works on
    /// the Animator.
    /// </summary>
    static Animator Anim(this GameObject g, string entry, params (string condition, string state)[] transitions)
    {
        Animator a = g.Add<Animator>(new { state = entry });
        a.transitions.AddRange(transitions);
        return a;
    }

    /// <summary>
    /// Takes the finished object and its children out of the scene list and returns it for use as
    /// an Instantiate template. It has to come after every child is made, because Obj adds each new
    /// object, children included, to the scene list when it is created.
    /// </summary>
    static GameObject Prefab(GameObject g) => Engine.KeepAsPrefab(g);

    /// <summary>
    /// Builds an object tagged Weapon with one ShotPoint child per shot point and a Weapon
    /// component that takes the bullet or flame template as its projectile.
    /// </summary>
    static Weapon Gun(string name, GameObject parent, GameObject projectile, int points, float x = 0, float y = 0)
    {
        GameObject gun = Obj(name, parent, x, y, "Weapon").Show();
        var shotPoints = new Transform[points];
        // The offset (i - (points - 1) / 2) * 0.3 centres the row on x: points 2 gives -0.15 and
        // +0.15, points 1 gives 0, all 0.6 above. These are world coordinates, since Obj sets the
        // position after the parent.
        for (int i = 0; i < points; i++) shotPoints[i] = Obj("ShotPoint", gun, x + (i - (points - 1) / 2f) * 0.3f, y + 0.6f).transform;
        // The sound path is built from the name, so "Gun3" gets "Audio/Gun3Shot" and each
        // character's own gun gets "Audio/GunShot".
        return gun.Add<Weapon>(new { projectile, pointShot = shotPoints, timeBetweenShots = 0.25f, soundShot = "Audio/" + name + "Shot" });
    }

    /// <summary>A level: n is 1 or 2. The player walks up from (0, 0); each thing is met on its own.</summary>
    static void Level(int n)
    {
        // BoundsInt takes a minimum and a size, so the walls span x from -12 up to 12 and y from
        // -8 up to 72. That range holds every object placed in either level, the highest being at
        // y 70.
        Obj("Walls", tag: "Wall").Add<Tilemap>(new { cellBounds = new BoundsInt(new Vector3Int(-12, -8), new Vector3Int(24, 80)) });

        // The explosion template is made first because both the bullet and the rocket keep it in
        // their explosion field.
        GameObject explosion = Prefab(Obj("Explosion").Show());
        // The bullet gets its components before Prefab takes it out. The same template is then
        // shared by four of the five guns and by each character's own gun.
        GameObject bullet = Obj("Bullet", tag: "Bullet").Show().Box(0.3f);
        bullet.Add<Projectile>(new { speed = 10, lifeTime = 1, explosion, damage = 1 });
        Prefab(bullet);
        GameObject flame = Obj("Flame").Show().Box();
        flame.Add<ProjectileJet>();
        Prefab(flame);
        // Six slots so that the index equals the gun's number; slot 0 stays null and nothing here
        // reads it.
        Weapon[] guns = new Weapon[6];
        // Gun 1 is named "Gun" and the others "Gun2" to "Gun5". Gun 4 shoots flame, gun 3 has two
        // shot points and the rest have one. Each is made as a root object, taken out as a
        // template, and its Weapon is fetched back for the fields below.
        for (int i = 1; i <= 5; i++) guns[i] = Prefab(Gun(i == 1 ? "Gun" : "Gun" + i, null, i == 4 ? flame : bullet, i == 3 ? 2 : 1).gameObject).GetComponent<Weapon>();
        GameObject bomb = Obj("Bomb").Show().Box(1.5f);
        // The bomb template starts Idle with one transition, from condition "Bomb" to state
        // "Explode".
        bomb.Anim("Idle", ("Bomb", "Explode"));
        bomb.Add<BombPlayer>();
        Prefab(bomb);
        GameObject rocket = Obj("Rocket").Show().Box(0.5f);
        rocket.Add<RocketPlayer>(new { speed = 8, lifeTime = 2, explosion, damage = 5 });
        Prefab(rocket);

        GameObject camera = Obj("Main Camera", tag: "MainCamera");
        camera.Add<Camera>();
        camera.Add<CameraFollow>();
        GameObject shake = Obj("CameraShake", camera, tag: "Camera");
        shake.Anim("Idle", ("ShakeCam", "Shake"));
        shake.Add<CameraShake>();

        GameObject canvas = Obj("Canvas");
        // The HUD canvas starts disabled in level 1 and enabled in level 2. Host.Render prints
        // only what lies under an enabled canvas, and level 1 passes this same Canvas to
        // PlayerStartGame below.
        canvas.Add<Canvas>(new { enabled = n != 1 });
        var hearts = new Image[5];
        // Five heart images, Heart1 to Heart5, all start full; the same array becomes the player's
        // heartes field, whose health is also 5.
        for (int i = 0; i < 5; i++) hearts[i] = Picture(canvas, "Heart" + (i + 1), "heartFull");
        // Picture takes no tag, so the tag is set afterwards.
        Picture(canvas, "PlayerImage", "player1").gameObject.tag = "PlayerImage";
        // A tick on "ToggleSound.isOn" is also wired in Scenes.AlsoOnClick to tap
        // "Canvas.ToggleMute", which reaches this level's object named Canvas, the only object
        // with that name.
        Obj("ToggleSound", canvas, tag: "ToggleSound").Add<Toggle>();
        foreach (string b in new[] { "ButtonUP", "ButtonDown", "ButtonL", "ButtonR" }) Obj(b, canvas).Add<TouchButton>();
        Obj("ButtonFire", canvas).Add<ShotButton>();
        GameObject bombButton = Obj("ButtonBomb", canvas);
        // ButtonBomb and ButtonFire both get a ShotButton; only ButtonBomb's has bombPrefabs set,
        // to the bomb template.
        bombButton.Add<ShotButton>(new { bombPrefabs = bomb });
        GameObject rocketButton = Obj("ButtonRocket", canvas);
        rocketButton.Add<ShotRocketButton>(new { RocketPrefabs = rocket });
        // RocketText, like the other empty labels here, starts with no text.
        Label(rocketButton, "RocketText", "");
        // The pause, shop and game-over panels start inactive, so neither GameObject.Find nor
        // Render sees them or their children until they are activated.
        GameObject pause = Obj("PausePanel", canvas, active: false);
        Label(pause, "Title", "Paused");
        // The volume slider lives on the pause panel and is the same Slider handed to AudioManager
        // below.
        Slider volume = Obj("Volume", pause).Add<Slider>();
        GameObject shop = Obj("ShopPanel", canvas, active: false);
        Label(shop, "Title", "Shop: 0-3 guns 2-5 (40, 60, 100, 50 G), 4 heart 20, 5 bomb 5, 6 time 6, 7 rocket 10");
        Label(shop, "RewardedAd", "Watch an ad for 100 G");
        GameObject gameOver = Obj("GameOverPanel", canvas, active: false);
        Label(gameOver, "Title", "Game over");
        // Label and Picture inside this initialiser create their objects and return the component,
        // so the texts and the shop outline are built while the fields are filled. Set matches
        // names exactly as written, playerSprits included. levelId gives 0 for level 1 and 1 for
        // level 2. Gun 1 is left out here; it is each character's weaponDefault.
        canvas.Add<UiManager>(new
        {
            levelId = n - 1, gameOverPanel = gameOver, pausePanel = pause, shopPanel = shop,
            gemText = Label(canvas, "GemText", ""), timeText = Label(canvas, "TimeText", ""), bombText = Label(bombButton, "BombText", ""),
            gemShopCountText = Label(shop, "GemShopText", ""), selectionShop = Picture(shop, "Outline", "outline"),
            weapon2 = guns[2], weapon3 = guns[3], weapon4 = guns[4], weapon5 = guns[5],
            playerSprits = new[] { Art("player1"), Art("player2"), Art("player3") },
        });

        GameObject audio = Obj("AudioManager");
        // Add returns each component, so source and source2 are two distinct AudioSources on the
        // same object.
        audio.Add<AudioManager>(new { source = audio.Add<AudioSource>(), source2 = audio.Add<AudioSource>(), slider = volume });
        Obj("AdsManager").Add<AdsManager>();

        // The player root has a size-1 box and no sprite; the three characters below are its
        // visible children.
        GameObject player = Obj("PlayerController", tag: "PlayerController").Box();
        player.Add<InputManager>();
        player.Add<Rigidbody2D>();
        // The death effect is made and turned into a template inline, inside the initialiser.
        player.Add<PlayerController>(new
        {
            ID = n, health = 5, speed = 250, heartes = hearts, fullHeart = Art("heartFull"), emptyHeart = Art("heartEmpty"),
            DeathEffect = Prefab(Obj("PlayerDeath").Show()), gemRe = 1,
        });
        // Three characters, Player1 to Player3, all sit at (0, 0) under the player root. Each has
        // its own gun, not a template, firing the bullet template, a jet fire 0.5 below, an
        // inactive size-2 barrier, and a Player component holding that barrier and gun 1's
        // template.
        for (int i = 1; i <= 3; i++)
        {
            GameObject character = Obj("Player" + i, player, tag: "Player").Show();
            character.Anim("moveGun");
            Gun("Gun", character, bullet, 1);
            Obj("JetFire", character, 0, -0.5f).Show().Add<JetFirePlayer>();
            GameObject barrier = Obj("Barrier", character, active: false).Show().Box(2);
            barrier.Add<BarrierPlayer>();
            character.Add<Player>(new { barrierPlayer = barrier, weaponDefault = guns[1].gameObject });
        }

        // The pickups sit on a grid left of the start, 3 apart, at x -3, -6 and -9 and y from -6
        // to 3. With their size-0.5 boxes they touch the size-1 player only within 0.75 on each
        // axis. This scene gem gives 5, unlike the dropped gem template's 1.
        Obj("Gem", null, -3, 0).Show().Box(0.5f).Add<Gem>(new { gemAdd = 5 });
        GameObject boxGem = Obj("BoxGem", null, -6, 0).Show().Box();
        boxGem.Anim("Closed", ("BoxActive", "Open"));
        boxGem.Add<BoxGem>(new { addGemBox = 10 });
        Obj("HealthPickup", null, -9, 0).Show().Box(0.5f).Add<HealthPickup>(new { healthAmount = 1 });
        Obj("BombPickup", null, -3, 3).Show().Box(0.5f).Add<BombPickup>();
        Obj("RocketPickup", null, -6, 3).Show().Box(0.5f).Add<RocketPickup>();
        Obj("TimePickup", null, -9, 3).Show().Box(0.5f).Add<TimePickup>();
        // Two objects share the name WeaponPickup; GameObject.Find returns the first one made, the
        // one holding gun 3.
        Obj("WeaponPickup", null, -3, -3).Show().Box(0.5f).Add<Pickup>(new { weapon = guns[3] });
        Obj("WeaponPickup", null, -3, -6).Show().Box(0.5f).Add<Pickup>(new { weapon = guns[4] });
        Obj("BarrierPickup", null, -6, -3).Show().Box(0.5f).Add<BarrierPickup>();
        // The sprite starts as checkPointOff, and the sprites array holds only the on sprite.
        GameObject checkPoint = Obj("CheckPoint", null, -9, -3).Show("checkPointOff").Box();
        checkPoint.Add<CheckPoint>(new { sprites = new[] { Art("checkPointOn") } });
        checkPoint.Add<CheckPointManager>();

        // flag stays null in level 1, where a Flag sits under the LevelChanger instead. In level 2
        // it becomes the inactive finish flag that Enemies gives to the boss.
        GameObject flag = null;
        if (n == 1)
        {
            // The intro group sits 6 below the start with its own camera, a disabled canvas
            // holding two inactive images, and an intro player. That player's PlayerStartGame gets
            // PointB at (0, -2), the intro camera, the HUD canvas and the intro canvas.
            GameObject intro = Obj("Intro", null, 0, -6);
            GameObject introCamera = Obj("IntroCamera", intro, 0, -6);
            introCamera.Add<Camera>();
            GameObject introCanvas = Obj("IntroCanvas", intro);
            introCanvas.Add<Canvas>(new { enabled = false });
            Picture(introCanvas, "LoadingImage", "loading", active: false);
            Picture(introCanvas, "Image", "comic", active: false);
            GameObject introPlayer = Obj("IntroPlayer", intro, 0, -6).Show("player1");
            introPlayer.Anim("Idle");
            introPlayer.Add<AudioSource>();
            introPlayer.Add<PlayerStartGame>(new { pointB = Obj("PointB", intro, 0, -2).transform, cam = introCamera.GetComponent<Camera>(), canvas = canvas.GetComponent<Canvas>(), canvasPlayer = introCanvas.GetComponent<Canvas>() });
            Obj("StartEffect", intro, 0, -1).Show().Add<StartEffectPlayer>();

            GameObject changer = Obj("LevelChanger");
            // The Animator that receives the FadeOut transition and event is the same one given to
            // LevelChanger as its animator field.
            Animator fade = changer.Anim("Idle", ("FadeOut", "FadeOut"));
            fade.events.Add(("FadeOut", 1f, "OnFadeComplete", false));
            changer.Add<LevelChanger>(new { animator = fade });
            Obj("Flag", changer, 10, 10).Show().Box().Add<Flag>();
        }
        else
        {
            // The finish canvas and FlagFinich at (6, 24) both start inactive; the canvas is
            // handed to the flag as CanvasFinichGame.
            GameObject finish = Obj("FinishCanvas", active: false);
            finish.Add<Canvas>();
            Label(finish, "Title", "You finished the game!");
            flag = Obj("FlagFinich", null, 6, 24, active: false).Show().Box();
            flag.Add<FlagFinich>(new { CanvasFinichGame = finish });
        }
        // Enemies runs last, after the player and the HUD exist, and gets the flag so level 2's
        // boss can hold it.
        Enemies(n, flag);
    }

    /// <summary>
    /// Makes one child per (x, y) pair, named Point1, Point2 and so on in argument order, at those
    /// world positions, and returns their transforms. No pairs give an empty array.
    /// </summary>
    static Transform[] Points(GameObject parent, params (float x, float y)[] at)
    {
        var points = new Transform[at.Length];
        for (int i = 0; i < at.Length; i++) points[i] = Obj("Point" + (i + 1), parent, at[i].x, at[i].y).transform;
        return points;
    }

    /// <summary>
    /// Returns the same points as GameObjects, for fields that take GameObject arrays.
    /// </summary>
    static GameObject[] Objects(Transform[] points) => Array.ConvertAll(points, p => p.gameObject);

    /// <summary>
    /// Builds an Enemy-tagged object with a sprite, a size-1 box and an Idle Animator. It sets the
    /// common fields (pickupChance 30, pickups and the death template), then applies the type's own
    /// fields, so a name in both sets takes the later value.
    /// </summary>
    static T Foe<T>(string name, GameObject parent, float x, float y, object fields, GameObject death, params GameObject[] pickups) where T : Enemy, new()
    {
        GameObject g = Obj(name, parent, x, y, "Enemy").Show().Box();
        g.Anim("Idle");
        return Set(g.Add<T>(new { pickupChance = 30, pickups, deathEnemyPrefabs = death }), fields);
    }

    /// <summary>The private Wave list of WaveSpawnerEnemys or IronBar: one wave of two of an enemy, a second apart.</summary>
    static object Waves(Type owner, Enemy enemy)
    {
        // The Wave type is private and nested in owner, so it is fetched by reflection. An owner
        // with no non-public nested Wave gives null here, and MakeGenericType then throws.
        Type wave = owner.GetNestedType("Wave", BindingFlags.NonPublic);
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(wave));
        // Passing true lets CreateInstance use Wave's non-public constructor; Set then fills its
        // fields by name, as it does for components.
        list.Add(Set(Activator.CreateInstance(wave, true), new { enemies = new List<Enemy> { enemy }, count = 2, timeBetweenSpawns = 1f }));
        // The list is returned as object so an anonymous initialiser can hold a list of a type
        // this file cannot name; Set stores it in waves as it is.
        return list;
    }

    static void Enemies(int n, GameObject flag)
    {
        // The death and gem templates are shared by every enemy below. This gem is named Gem like
        // the scene gem, but once out of the scene Find never returns it.
        GameObject death = Prefab(Obj("EnemyDeath").Show());
        GameObject gemDrop = Obj("Gem").Show().Box(0.5f);
        gemDrop.Add<Gem>(new { gemAdd = 1 });
        Prefab(gemDrop);
        GameObject enemyBullet = Obj("EnemyBullet").Show().Box(0.3f);
        enemyBullet.Add<EnemyBullet>(new { moveSpeed = 4, damage = 1 });
        Prefab(enemyBullet);
        // One anonymous object holds the values for every skeleton. Set copies each value into the
        // new component, so the skeletons share no state through it.
        var skeletonFields = new { health = 2, moveSpeed = 2, timeBtweenAttacks = 1.5f, damage = 1, stopDistance = 3, stopAttack = 1, attackSpeed = 2 };
        // The skeleton template is made at (0, 0), where the player starts, and taken out before
        // the first frame, so it is never awoken and never touches the player. The waves, the
        // ghost and the boss all refer to this template.
        Enemy skeleton = Foe<SkeletonEnemy>("Skeleton", null, 0, 0, skeletonFields, death, gemDrop);
        Prefab(skeleton.gameObject);

        // A breakable box at (5, 3) gets three hits, two damage sprites and the gem template in
        // instaObject.
        Obj("Box", null, 5, 3, "BoxDestroy").Show().Box().Add<BoxDestroy>(new { maxHits = 3, hitSprites = new[] { Art("boxCracked"), Art("boxBroken") }, instaObject = new[] { gemDrop } });
        // In the moving box, the Box child and PointA start at (5, -3) and PointB is 3 to the
        // right. Its BoxDestroy gets one hit and empty arrays rather than nulls.
        GameObject moving = Obj("MovingBox", null, 5, -3);
        GameObject movingBox = Obj("Box", moving, 5, -3, "BoxDestroy").Show().Box();
        movingBox.Add<BoxDestroy>(new { maxHits = 1, hitSprites = new Sprite[0], instaObject = new GameObject[0] });
        movingBox.Add<BoxMove>(new { pointA = Obj("PointA", moving, 5, -3).transform, pointB = Obj("PointB", moving, 8, -3).transform, speed = 0.25f });

        if (n == 1)
        {
            // Level 1 places a live skeleton and the bomber at y 14 and the cannon at y 24. The
            // patrol square, ghost, saws, special room and wave room follow further up, in that
            // order.
            Foe<SkeletonEnemy>("Skeleton", null, -8, 14, skeletonFields, death, gemDrop);
            GameObject bomber = Obj("BombEnemy", null, -1.5f, 14).Show().Box();
            bomber.Anim("Idle");
            bomber.Add<BombEnemy>(new { damage = 2 });
            GameObject cannon = Obj("Cannon", null, 8, 24).Show().Box();
            // The cannon's shot point is 0.6 above it, and its projectile is the enemy bullet
            // template.
            cannon.Add<Cannon>(new { stopDistance = 6, projectile = enemyBullet, pointShot = Obj("ShotPoint", cannon, 8, 24.6f).transform, timeBetweenShot = 2 });

            // The points are the four corners of a 2 by 4 rectangle, x -11 to -9 and y 22 to 26.
            // Points takes no tag, so each is tagged PatrolPoint afterwards.
            Points(Obj("PatrolPoints"), (-11, 22), (-9, 22), (-9, 26), (-11, 26)).ToList().ForEach(p => p.gameObject.tag = "PatrolPoint");
            // The patrol skeleton stands at (-10, 24), the middle of that rectangle. Its Animator
            // gets a Move-to-Chase transition and state behaviours made with new and filled by
            // Set, which works on any object, not only components.
            Enemy patrol = Foe<SkeletonEnemy>("PatrolSkeleton", null, -10, 24, skeletonFields, death, gemDrop);
            Animator patrolAnim = patrol.GetComponent<Animator>();
            patrolAnim.transitions.Add(("Move", "Chase"));
            patrolAnim.behaviours.Add(("Idle", Set(new PatrolBehaviour(), new { speed = 1.5f })));
            patrolAnim.behaviours.Add(("Chase", Set(new ChaseBehaviour(), new { speed = 1f })));

            GameObject ghostArea = Obj("GhostArea", null, 7, 32);
            // The ghost starts at (7, 35), above its four move points around (7, 32);
            // enemyAttackPlayer holds the skeleton template.
            Ghost ghost = Foe<Ghost>("Ghost", ghostArea, 7, 35, new
            {
                health = 3, moveSpeed = 1.5f, timeBtweenAttacks = 2, damage = 1, timeBetweenAttack = 3, enemyAttackPlayer = skeleton,
                attackSpeed = 2, stopDistance = 1.5f, distanceBetweenMove = 6, pointMove = Points(ghostArea, (5, 32), (9, 32), (7, 30), (7, 34)),
            }, death, gemDrop);
            Animator ghostAnim = ghost.GetComponent<Animator>();
            ghostAnim.transitions.Add(("Attack", "Attack"));
            ghostAnim.events.Add(("Attack", 0.5f, "AttackGhost", false));

            GameObject saw = Obj("Saw", null, -8, 34).Show().Box();
            saw.Add<Saw>(new { damage = 1 });
            saw.Add<StickRotation>(new { speed = 180 });
            // SawSingle is a size-2 box with no sprite. The visible, damaging blade is its child,
            // and its move points are three GameObjects around (8, 40).
            GameObject sawSingle = Obj("SawSingle", null, 8, 40).Box(2);
            GameObject blade = Obj("SawBlade", sawSingle, 8, 40).Show().Box();
            blade.Add<Saw>(new { damage = 1 });
            sawSingle.Add<SawSingle>(new { saw = blade, pointMove = Objects(Points(sawSingle, (6, 40), (10, 40), (8, 42))), speed = 2 });

            // Hit is a size-1.5 box at (0, 46). Its SpecialActive holds the two doors at (-2, 50)
            // and (2, 50), which start inactive, and HitSpecial holds Hit and three points 1 apart
            // along y 46.
            GameObject hit = Obj("Hit", null, 0, 46).Box(1.5f);
            hit.Add<AudioSource>();
            var doors = new[] { Obj("DoorL", null, -2, 50, "Door", false).Show().Box(), Obj("DoorR", null, 2, 50, "Door", false).Show().Box() };
            hit.Add<SpecialActive>(new { doorSpecial = doors });
            GameObject hitSpots = Obj("HitSpecial");
            hitSpots.Add<HitSpecial>(new { colliderHit = hit, pointHit = Points(hitSpots, (-1, 46), (0, 46), (1, 46)) });
            GameObject specialBullet = Obj("SpecialBullet").Show().Box(0.3f);
            // This bullet has its own Rigidbody2D; the engine moves every live Rigidbody2D by its
            // velocity each fixed step.
            specialBullet.Add<Rigidbody2D>();
            specialBullet.Add<ProjictileSpecial>(new { damage = 1 });
            Prefab(specialBullet);
            GameObject specialBoxGem = Obj("BoxGem").Show().Box();
            specialBoxGem.Anim("Closed", ("BoxActive", "Open"));
            // A second BoxGem template, worth 20, unlike the scene box's 10.
            specialBoxGem.Add<BoxGem>(new { addGemBox = 20 });
            Prefab(specialBoxGem);
            GameObject area = Obj("SpecialArea", null, 0, 54);
            // EnemySpecial is built without Foe, so it is tagged EnemySpecial, not Enemy, sets
            // pickups and the death template itself, and leaves pickupChance at its default. Its
            // move points surround (0, 54). Its four shot points are its own children, 0.6 out on
            // each side, so they move with it. The blocks at x -6 and 6 are tagged Wall.
            GameObject special = Obj("EnemySpecial", area, 0, 54, "EnemySpecial").Show().Box();
            special.Anim("Idle");
            special.Add<EnemySpecial>(new
            {
                health = 3, moveSpeed = 2, damage = 1, pickups = new GameObject[0], deathEnemyPrefabs = death,
                pointMove = Objects(Points(area, (0, 52), (0, 56), (-0.5f, 54), (0.5f, 54))),
                pointShot = Objects(Points(special, (0, 54.6f), (0, 53.4f), (0.6f, 54), (-0.6f, 54))),
                bulletPrefabs = specialBullet, timeBetweenShot = 1.5f, speedBullet = 4, boxGem = specialBoxGem,
                blockSpecial = new[] { Obj("Block", null, -6, 54, "Wall").Show().Box(), Obj("Block", null, 6, 54, "Wall").Show().Box() },
            });

            // The wave room is a size-3 box at (0, 64) with spawn points at (-4, 68) and (4, 68)
            // and one wave of two skeletons. The key is taken out as a template inline, and the
            // door stands at (0, 70), active and tagged Door.
            GameObject spawner = Obj("WaveSpawner", null, 0, 64).Box(3);
            GameObject key = Obj("Key", tag: "Key").Show().Box(0.5f);
            key.Add<Key>();
            spawner.Add<WaveSpawnerEnemys>(new
            {
                waves = Waves(typeof(WaveSpawnerEnemys), skeleton), spawnPoints = Points(spawner, (-4, 68), (4, 68)), timeBetweenWaves = 1,
                Door = Obj("Door", null, 0, 70, "Door").Show().Box(), key = Prefab(key),
            });
        }
        else
        {
            // In level 2 the boss is tagged "Boos", the same spelling as its type. It starts in
            // Stage1 with a transition to Stage2, has the skeleton template as its only enemy, and
            // holds the inactive finish flag.
            GameObject boss = Obj("Boss", null, 0, 30, "Boos").Show().Box(2);
            boss.Anim("Stage1", ("Stage2", "Stage2"));
            boss.Add<Boos>(new
            {
                boosSound = "Audio/Boss", health = 6, enemies = new[] { skeleton }, spawnOffset = 2, damage = 1,
                DeathEffect = Prefab(Obj("BossDeath").Show()), flag,
            });
            // The pumpkin is built through Foe; a second Set then adds the shot point, 0.6 above,
            // and the bullet template. Set assigns only the names it is given, so the first values
            // stay.
            GameObject pumpkin = Foe<PumpkinEnemy>("Pumpkin", null, -10, 70, new { health = 2, moveSpeed = 0.5f, timeBtweenAttacks = 4, damage = 1, stopDistance = 5 }, death, gemDrop).gameObject;
            Set(pumpkin.GetComponent<PumpkinEnemy>(), new { shotPoint = Obj("ShotPoint", pumpkin, -10, 70.6f).transform, bulletEnemyPrefabs = enemyBullet });
            Animator pumpkinAnim = pumpkin.GetComponent<Animator>();
            pumpkinAnim.transitions.Add(("Attack", "Attack"));
            pumpkinAnim.events.Add(("Attack", 0.3f, "EnemyShotBullet", false));

            // The spikes have no collider, only a sprite, an Animator with one event, and
            // SpikeSound.
            GameObject spikes = Obj("Spikes", null, -8, 10).Show();
            spikes.Anim("Spikes").events.Add(("Spikes", 5f, "SpikesSoundEffect", true));
            spikes.Add<SpikeSound>();

            // The iron bar room is a size-3 box at (0, 50). Its saw has move points at (-3, 53)
            // and (3, 53), its one wave of two skeletons has spawn points at (-3, 54) and (3, 54),
            // and the IronWall at (0, 47) starts inactive.
            GameObject ironBar = Obj("IronBar", null, 0, 50).Box(3);
            Obj("ironBarEnemy", ironBar, 0, 48).Show().Anim("Open");
            GameObject sawBar = Obj("SawIronBar", ironBar, 0, 53);
            GameObject ironSaw = Obj("IronSaw", sawBar, 0, 53).Show().Box();
            ironSaw.Add<Saw>(new { damage = 1 });
            sawBar.Add<SawIronBar>(new { saw = ironSaw, pointMove = Objects(Points(sawBar, (-3, 53), (3, 53))), speed = 2 });
            ironBar.Add<IronBar>(new
            {
                waves = Waves(typeof(IronBar), skeleton), spawnPoints = Points(ironBar, (-3, 54), (3, 54)),
                DoorSwitch = Obj("DoorSwitch", null, 5, 50, "Door").Show().Box(), boxWallIronBar = Obj("IronWall", null, 0, 47, "WallIronBare", false).Show().Box(),
            });
            // IronBarMove has a box but no sprite; its Bars child shows it. The gate at (6, 40)
            // has no collider of its own; its Switch child at (8, 38) has the box.
            GameObject barsMove = Obj("IronBarMove", null, -6, 20).Box();
            Obj("Bars", barsMove, -6, 21).Show().Anim("Closed");
            barsMove.Add<IronBarMove>();
            GameObject gate = Obj("IronGate", null, 6, 40).Show();
            gate.Anim("Closed");
            GameObject gateSwitch = Obj("Switch", gate, 8, 38).Show().Box();
            gateSwitch.Anim("Off");
            gateSwitch.Add<SwitchIronBar>();
        }
    }
}
