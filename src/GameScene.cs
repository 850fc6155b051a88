/*
 * Builds the whole game scene in code. It creates each GameObject, adds components, fills their
 * public fields and links the managers to each other. Build goes through services, sound, camera,
 * player, floor, pooled templates, managers and UI screens, and creates GameManager last. The
 * helpers below share three statics: buttonClick must be set before any Btn call, and prefabs
 * before any Template call. audioChecks gathers an AudioCheck from every Audio call and becomes
 * settings.audioSources near the end.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the scene file: creates the objects and sets their fields; GameManager then
/// sets the game going.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Twenty-four names. unlockBall.names and unlockBall.skins both come from this array in the
    /// same order, so names[i] and skins[i] always describe the same ball.
    /// </summary>
    static readonly string[] ballNames = { "el scorcho", "el guapo", "el jefe", "el malena", "el miguel", "el sanchez",
        "el frida", "el sofia", "el tuco", "el diablo", "el esteban", "el dinero", "el fantasma", "el tabasco", "el argyle",
        "el catalina", "el che", "el fernando", "el mateo", "el maximo", "el rafael", "el rey", "el salma", "el diego" };

    /// <summary>
    /// Filled only by Audio and copied to settings.audioSources once every Audio call above that
    /// copy has run.
    /// </summary>
    static List<AudioCheck> audioChecks;
    /// <summary>
    /// Btn adds PlayButtonClick from this component to every button, so it has to be set before the
    /// first Btn call.
    /// </summary>
    static ButtonClick buttonClick;
    /// <summary>
    /// Parent of every template made by Template; it is deactivated right after it is made.
    /// </summary>
    static Transform prefabs;

    public static void Build()
    {
        // Both statics are remade on each Build, so a second Build starts with an empty list and a
        // new holder.
        audioChecks = new List<AudioCheck>();
        prefabs = new GameObject("Prefabs").transform;
        // With the holder inactive, every template under it is inactive in the hierarchy, so its
        // behaviours don't run in the scene while it waits to be copied.
        prefabs.gameObject.SetActive(false);

        // Services
        new GameObject("EventManager").AddComponent<EventManager>();
        new GameObject("GameCenter").AddComponent<GameCenter>();
        // Twenty-three IDs, one for each ball name after the first, in the same order as ballNames
        // from "el guapo" on.
        new GameObject("GooglePlayServices").AddComponent<GooglePlayServices>().achievementIDs = new[] {
            GameCenter.unlockElGuapo, GameCenter.unlockElJefe, GameCenter.unlockElMalena, GameCenter.unlockElMiguel,
            GameCenter.unlockElSanchez, GameCenter.unlockElFrida, GameCenter.unlockElSofia, GameCenter.unlockElTuco,
            GameCenter.unlockElDiablo, GameCenter.unlockElEsteban, GameCenter.unlockElDinero, GameCenter.unlockElFantasma,
            GameCenter.unlockElTabasco, GameCenter.unlockElArgyle, GameCenter.unlockElCatalina, GameCenter.unlockElChe,
            GameCenter.unlockElFernando, GameCenter.unlockElMateo, GameCenter.unlockElMaximo, GameCenter.unlockElRafael,
            GameCenter.unlockElRey, GameCenter.unlockElSalma, GameCenter.unlockElDiego };
        Purchaser purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        AdManager adManager = new GameObject("AdManager").AddComponent<AdManager>();
        // rewardZone is the zone ContinueGame.ContinueButton passes to ShowAd when the player
        // takes the continue offer.
        adManager.rewardZone = "rewardedVideo";
        adManager.defaultZone = "video";
        HeyZapManager heyZap = new GameObject("HeyZapManager").AddComponent<HeyZapManager>();
        // The loader is a child of the HeyZapManager object and starts hidden.
        heyZap.loader = Obj("AdLoader", heyZap.transform, Vector3.zero);
        heyZap.loader.SetActive(false);
        // Both are bare objects; heyzapBanner goes to Platform.heyzapAds and eventSystem to
        // PauseGame.eventSystem further down.
        GameObject heyzapBanner = new GameObject("HeyzapBanner");
        GameObject eventSystem = new GameObject("EventSystem");

        // Sound
        MusicTransition music = new GameObject("Music").AddComponent<MusicTransition>();
        music.fadeSpeed = 2f;
        music.source = music.gameObject.AddComponent<AudioSource>();
        music.defaultTrack = Clip("DefaultTrack");
        // The source already holds defaultTrack before any fade is asked for.
        music.source.clip = music.defaultTrack;
        music.bonusClips = new[] { Clip("BonusTrack1"), Clip("BonusTrack2") };
        music.unlockClip = Clip("UnlockTrack");
        // Made here, before the first Btn call in the Screens section, because Btn reads it.
        buttonClick = new GameObject("ButtonClick").AddComponent<ButtonClick>();
        buttonClick.source = Audio(buttonClick.gameObject);
        buttonClick.clickClip = Clip("Click");
        RandomTalking talking = new GameObject("RandomTalking").AddComponent<RandomTalking>();
        talking.source = Audio(talking.gameObject);
        // Clips names the four clips Talk1 to Talk4.
        talking.randomAudioClip = Clips(talking.gameObject, "Talk", 4);
        Clips(new GameObject("RandomFlyingClips"), "FlyingPin", 3);

        // Camera
        Transform[] camPositions = { Obj("CamCentre", null, new Vector3(0, 7.75f, -10f)).transform,
            Obj("CamRight", null, new Vector3(1.2f, 7.75f, -10f)).transform, Obj("CamLeft", null, new Vector3(-1.2f, 7.75f, -10f)).transform };
        // The rig starts at the centre position, and targetYpos repeats its height of 7.75.
        CameraMovement cameraMovement = Obj("CameraRig", null, new Vector3(0, 7.75f, -10f)).AddComponent<CameraMovement>();
        cameraMovement.camPositions = camPositions;
        cameraMovement.camLerpSpeed = 6f;
        cameraMovement.targetYpos = 7.75f;
        GameObject camObj = Obj("Main Camera", cameraMovement.transform, Vector3.zero);
        camObj.tag = "MainCamera";
        // The camera is a child of the rig, tilted 20 degrees about x so it looks down at the
        // track.
        camObj.transform.localRotation = Quaternion.Euler(20f, 0, 0);
        cameraMovement.camChildTransform = camObj.transform;
        Camera cam = camObj.AddComponent<Camera>();
        Animation camAnim = camObj.AddComponent<Animation>();
        // CamShake sits on the camera object itself, so cam is that object's Camera.
        CamShake camShake = camObj.AddComponent<CamShake>();
        camShake.cam = cam;
        camShake.decreaseAmount = 0.01f;
        camShake.freezeTime = 0.1f;
        camShake.freezeDuration = 0.05f;
        camShake.bgColour = new Color(0.96f, 0.86f, 0.7f);
        camShake.flashColour = Color.white;
        camShake.colourSpeed = 1f;
        // The background is a child of the camera at local z 90, so it moves with the view; its
        // material takes bgColour at once.
        camShake.bgRenderer = Art(Obj("Background", camObj.transform, new Vector3(0, 0, 90f)), "Background");
        camShake.bgRenderer.material.color = camShake.bgColour;
        // The flash is a child 1 unit in front of the camera and stays hidden until it is used.
        camShake.flashObj = Obj("Flash", camObj.transform, new Vector3(0, 0, 1f));
        camShake.flashObj.SetActive(false);

        // Player
        GameObject playerObj = new GameObject("PlayerController");
        // A kinematic body moves only by code, not by physics, while still taking part in
        // collisions.
        playerObj.AddComponent<Rigidbody>().isKinematic = true;
        PlayerController player = playerObj.AddComponent<PlayerController>();
        PlayerCollision collision = playerObj.AddComponent<PlayerCollision>();
        PlayerStrike strike = playerObj.AddComponent<PlayerStrike>();
        Shield shield = playerObj.AddComponent<Shield>();
        player.steerSpeed = 0.01f;
        // maxX 2.3 is the same x as the outer lanes used by the spawn points, obstacles and idle
        // pins.
        player.maxX = 2.3f;
        // The hit box goes with the ball, on a holder that does not spin, so a hidden ball touches nothing.
        player.ballTransform = Obj("Ball", playerObj.transform, Vector3.zero).transform;
        // Box raises the centre by half the height, so this 1×1×1 box spans y 0 to 1 on the ball
        // holder.
        Box(player.ballTransform.gameObject, new Vector3(1f, 1f, 1f));
        // The model is lifted 0.5, to the middle of that box.
        player.ballRenderer = Art(Obj("BallModel", player.ballTransform, new Vector3(0, 0.5f, 0)), "Ball");
        player.ballTransform.gameObject.SetActive(false);
        // Should the speed grow by 30 at a time, twelve raises take it from 540 to the cap of 900.
        player.startRotateSpeed = 540f;
        player.rotateSpeedIncrease = 30f;
        player.maxRotateSpeed = 900f;
        player.jumpHeight = 3f;
        player.jumpDuration = 1f;
        player.shieldClearDistance = 12f;
        player.deathWait = 1f;
        player.hitGroundSpawnPoint = Obj("HitGroundPoint", playerObj.transform, Vector3.zero).transform;
        player.camShake = camShake;
        player.cameraMovement = cameraMovement;
        player.shield = shield;
        shield.shieldVisual = Obj("ShieldVisual", playerObj.transform, new Vector3(0, 0.5f, 0));
        shield.shieldVisual.SetActive(false);
        // Should combo time fall by 0.1 at a time, nine falls take it from 1.5 to 0.6.
        strike.strikeCount = 10;
        strike.maxComboTime = 1.5f;
        strike.minComboTime = 0.6f;
        strike.comboTimeDecrease = 0.1f;
        collision.camAnim = camAnim;
        collision.camShake = camShake;
        collision.particlesSpawnPoint = Obj("ParticlesPoint", playerObj.transform, new Vector3(0, 0.5f, 1f)).transform;
        collision.coinCollectSpawnPoint = Obj("CoinCollectPoint", playerObj.transform, new Vector3(0, 0.5f, 0.5f)).transform;
        collision.coinAnimSpawnPoint = Obj("CoinAnimPoint", playerObj.transform, new Vector3(0, 0.5f, 0)).transform;
        // Death effects and coin animations share one transform, so moving either point moves
        // both.
        collision.deathSpawnPoint = collision.coinAnimSpawnPoint;
        collision.scoreIndicatorSpawnPoint = Obj("ScoreIndicatorPoint", playerObj.transform, new Vector3(0, 2f, 0)).transform;
        // A null parent makes the death effect a scene object rather than a template under
        // Prefabs; it starts hidden.
        collision.deathParticles = Effect("DeathParticles", 1.5f, null);
        collision.deathParticles.SetActive(false);
        collision.shield = shield;
        collision.hitPinClips = new[] { Clip("HitPin1"), Clip("HitPin2"), Clip("HitPin3") };
        collision.coinCollectClip = Clip("CoinCollect");
        collision.shieldCollectClip = Clip("ShieldCollect");
        // Audio gives the player its AudioSource and adds an AudioCheck to audioChecks.
        collision.source = Audio(playerObj);
        cameraMovement.playerTransform = playerObj.transform;
        // The shadow follows the player at y 0.01, just above the floor segments at y 0.
        Obj("BallShadow", null, new Vector3(0, 0.01f, 0)).AddComponent<FollowTarget>().targetTransform = playerObj.transform;

        // Found by name: coinAnim.targetName below must match "CoinTarget".
        Obj("CoinTarget", null, new Vector3(3.75f, 9f, 0));
        Coins coins = new GameObject("Coins").AddComponent<Coins>();
        // CoinCollect is built twice, here and for the player, as two separate clips, since Clip
        // makes a new object each call.
        coins.coinCollectClip = Clip("CoinCollect");
        coins.source = Audio(coins.gameObject);

        // Floor
        FloorManager floor = new GameObject("FloorManager").AddComponent<FloorManager>();
        floor.originalMaterial = Mat("Floor");
        floor.rainbowMaterial = Mat("RainbowFloor");
        floor.offscreenPos = -50f;
        // Six segments, all starting at z -30, each with an AttachPoint 20 units further along z.
        floor.segments = new Transform[6];
        floor.floorRenderers = new Renderer[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject segment = Obj("Floor", null, new Vector3(0, 0, -30f));
            floor.floorRenderers[i] = segment.AddComponent<Renderer>();
            // Every segment starts with originalMaterial; rainbowMaterial is held for later and
            // reaches RainbowMode through rainbow.floorManager.
            floor.floorRenderers[i].material = floor.originalMaterial;
            Obj("AttachPoint", segment.transform, new Vector3(0, 0, 20f));
            floor.segments[i] = segment.transform;
        }

        // Shield pickup
        GameObject shieldObj = new GameObject("ShieldPickup");
        shieldObj.AddComponent<LinearObjectMovement>();
        // The child is tagged "Shield" and the spawner keeps it as shieldChildObj, apart from its
        // root.
        GameObject shieldChild = Block("Shield", shieldObj.transform, Vector3.zero, new Vector3(1f, 1f, 1f), "Shield");
        GameObject shieldArrow = Obj("ShieldArrow", shieldObj.transform, new Vector3(0, 2f, 0));
        shieldObj.SetActive(false);

        // Pool prefabs: active roots under the inactive holder, so copies wake in Instantiate as in Unity
        ObjectPooler pooler = new GameObject("ObjectPooler").AddComponent<ObjectPooler>();
        pooler.playerCollision = collision;
        pooler.shieldObj = shieldObj;
        // The ranges cover 0 to 99 without gaps or overlap, so a roll in 0–99 gives id 1 on 80
        // values, id 2 on 10 and id 3 on 10.
        pooler.randomPins = new[] { new RandomPin { id = 1, minProbability = 0, maxProbability = 79 },
            new RandomPin { id = 2, minProbability = 80, maxProbability = 89 }, new RandomPin { id = 3, minProbability = 90, maxProbability = 99 } };
        // Each pin root carries its own tag, "RegPin", "DoublePointsPin" or "CoinBoostPin", so a
        // hit can tell the kinds apart.
        pooler.pinPrefab = PinPrefab("Pin", "RegPin");
        pooler.doublePointPrefab = PinPrefab("DoublePointsPin", "DoublePointsPin");
        pooler.coinBoostPrefab = PinPrefab("CoinBoostPin", "CoinBoostPin");
        // Effects under Prefabs are templates; each gets ObjectDestroy with a 1-second Wait.
        pooler.coinCollectEffect = Effect("CoinCollectEffect", 1f, prefabs);
        pooler.hitGroundPrefab = Effect("HitGroundParticles", 1f, prefabs);
        pooler.smallCoinParticle = Effect("SmallCoinParticles", 1f, prefabs);
        pooler.plusFourIndicator = Effect("PlusFourIndicator", 1f, prefabs);
        pooler.plusTwoIndicator = Effect("PlusTwoIndicator", 1f, prefabs);
        pooler.lineParticlePrefab = Effect("LineParticles", 1f, prefabs);
        pooler.poofPrefab = Effect("PoofParticles", 1f, prefabs);
        pooler.colouredParticlesPrefab = Effect("ColouredParticles", 1f, prefabs);

        // Made without LinearObjectMovement, since MoveToTarget flies it to CoinTarget instead of
        // letting it move along the track.
        MoveToTarget coinAnim = Template("CoinAnim", false).AddComponent<MoveToTarget>();
        coinAnim.targetName = "CoinTarget";
        coinAnim.minSpeed = 5f;
        coinAnim.maxSpeed = 40f;
        // Should the multiplier grow by 0.05 at a time, 28 steps take it from 0.1 to 1.5.
        coinAnim.minMultipler = 0.1f;
        coinAnim.maxMultiplier = 1.5f;
        coinAnim.multiplerIncreaseAmount = 0.05f;
        coinAnim.gameObject.AddComponent<ObjectRotator>();
        pooler.coinAnim = coinAnim.gameObject;

        GameObject coinGroup = Template("CoinGroup", true);
        coinGroup.tag = "CoinGroup";
        CoinGroupEnable coinGroupEnable = coinGroup.AddComponent<CoinGroupEnable>();
        coinGroupEnable.coins = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Five coins tagged "Coin" at z 0, 2.5, 5, 7.5 and 10, each 0.2 above the group root.
            coinGroupEnable.coins[i] = Block("Coin", coinGroup.transform, new Vector3(0, 0.2f, i * 2.5f), new Vector3(0.8f, 0.8f, 0.4f), "Coin");
        }
        pooler.coinGroup = coinGroup;

        GameObject pair = Template("ObstaclePair", true);
        // The first cup goes to x -2.3 or 2.3 through RandomPosition and casts a shadow.
        GameObject cup = Placed(pair.transform, "Cup", new Vector3(1.6f, 1.2f, 1f), -2.3f, 2.3f);
        cup.GetComponent<RandomPosition>().hasShadow = true;
        cup.GetComponent<RandomPosition>().shadow = Shadow(pair.transform, cup.transform);
        // The second cup gets the first cup and both side marks at ±2.3; only the first cup has a
        // shadow.
        OppositePosition opposite = Block("Cup", pair.transform, Vector3.zero, new Vector3(1.6f, 1.2f, 1f)).AddComponent<OppositePosition>();
        opposite.otherObj = cup.transform;
        opposite.rightPos = Obj("RightPos", pair.transform, new Vector3(2.3f, 0, 0)).transform;
        opposite.leftPos = Obj("LeftPos", pair.transform, new Vector3(-2.3f, 0, 0)).transform;
        pooler.objPairPrefab = pair;

        GameObject doubles = Template("DoubleObstacles", true);
        // RandomGameObject gets two rows: one blocks the left and centre lanes, the other the
        // centre and right lanes.
        doubles.AddComponent<RandomGameObject>().objs = new[] { Row(doubles.transform, 0, 1.2f, -2.3f, 0), Row(doubles.transform, 0, 1.2f, 0, 2.3f) };
        pooler.doubleObjPrefab = doubles;

        GameObject hopBox = Template("HopBox", true);
        // The box can go to any of the three lanes.
        GameObject box = Placed(hopBox.transform, "Box", new Vector3(1.6f, 1f, 1.6f), -2.3f, 0, 2.3f);
        ExtraObject extra = box.AddComponent<ExtraObject>();
        extra.milestoneScore = 40;
        extra.probability = 40;
        // The extra box gets the first box and marks at ±2.3. ExtraObject holds it with
        // milestoneScore 40 and probability 40.
        OppositePosition extraPlace = Block("ExtraBox", hopBox.transform, Vector3.zero, new Vector3(1.6f, 1f, 1.6f)).AddComponent<OppositePosition>();
        extraPlace.otherObj = box.transform;
        extraPlace.rightPos = Obj("RightPos", hopBox.transform, new Vector3(2.3f, 0, 0)).transform;
        extraPlace.leftPos = Obj("LeftPos", hopBox.transform, new Vector3(-2.3f, 0, 0)).transform;
        extra.extraObj = extraPlace.gameObject;
        pooler.hopBoxPrefab = hopBox;

        // Donut spins at 360 and hand at 30. Roller sets their heights to 1.4 and 1.
        pooler.donutPrefab = Roller("Donut", new Vector3(1.4f, 1.4f, 0.8f), 360f);
        pooler.handPrefab = Roller("Hand", new Vector3(1.8f, 1f, 1.2f), 30f);

        GameObject bigDonut = Template("BigDonut", true);
        // A 3.6-wide donut centred at x 1.15 spans -0.65 to 2.95, covering the centre and right
        // lanes. At -1.15 it covers the left and centre lanes.
        Placed(bigDonut.transform, "BigDonut", new Vector3(3.6f, 1.4f, 1f), -1.15f, 1.15f);
        pooler.bigDountPrefab = bigDonut;

        GameObject notepad = Template("Notepad", true);
        // A flat pad, 0.5 high, in any of the three lanes, with a shadow.
        GameObject pad = Placed(notepad.transform, "Pad", new Vector3(1.8f, 0.5f, 2f), -2.3f, 0, 2.3f);
        pad.GetComponent<RandomPosition>().hasShadow = true;
        pad.GetComponent<RandomPosition>().shadow = Shadow(notepad.transform, pad.transform);
        pooler.notepadPrefab = notepad;

        GameObject shoe = Template("BowlingShoe", true);
        // No RandomPosition, so the shoe stays at the root's own x.
        Block("Shoe", shoe.transform, Vector3.zero, new Vector3(1.2f, 1f, 2f));
        pooler.bowlingShoePrefab = shoe;

        GameObject triple = Template("TripleObstacle", true);
        // RandomGameObject chooses among three two-lane rows: left and centre, centre and right,
        // or left and right.
        triple.AddComponent<RandomGameObject>().objs = new[] { Row(triple.transform, 0, 1.2f, -2.3f, 0), Row(triple.transform, 0, 1.2f, 0, 2.3f), Row(triple.transform, 0, 1.2f, -2.3f, 2.3f) };
        // This single centre block 10 units along z is not in objs, so it is present whatever the
        // choice above.
        Row(triple.transform, 10f, 1.2f, 0);
        pooler.tripleObstaclePrefab = triple;

        GameObject triple2 = Template("TripleObstacle2", true);
        // The pad's tag, "Obstacle" from Block, is replaced by "LaunchPad"; the pad takes one of
        // the three lanes.
        Placed(triple2.transform, "LaunchPad", new Vector3(1.8f, 0.3f, 2f), -2.3f, 0, 2.3f).tag = "LaunchPad";
        // A row 0.8 high blocking all three lanes, 7 units past the pad along z.
        Row(triple2.transform, 7f, 0.8f, -2.3f, 0, 2.3f);
        pooler.tripleObstacle2Prefab = triple2;

        GameObject launchPad = Template("LaunchPad", true);
        // A lone launch pad in the centre lane, tagged "LaunchPad" through Block's tag argument.
        Block("LaunchPad", launchPad.transform, Vector3.zero, new Vector3(1.8f, 0.3f, 2f), "LaunchPad");
        pooler.launchPadPrefab = launchPad;

        pooler.popcornBoxPrefab = PopcornBoxPrefab();
        pooler.sauceBottlePrefab = SauceBottlePrefab();

        // Managers
        Score score = new GameObject("Score").AddComponent<Score>();
        score.continueShowPercent = 20f;
        collision.score = score;
        collision.coins = coins;
        collision.pooler = pooler;
        player.pooler = pooler;

        ObjectSpawner spawner = new GameObject("ObjectSpawner").AddComponent<ObjectSpawner>();
        // RainbowMode sits on the spawner's object; the spawner, PlayerStrike and PauseGame all
        // reference it.
        RainbowMode rainbow = spawner.gameObject.AddComponent<RainbowMode>();
        rainbow.spawner = spawner;
        rainbow.floorManager = floor;
        rainbow.musicTransition = music;
        strike.rainbowMode = rainbow;
        spawner.pooler = pooler;
        spawner.playerController = player;
        spawner.rainbowMode = rainbow;
        spawner.score = score;
        spawner.playerStrike = strike;
        spawner.shieldObj = shieldObj;
        spawner.shieldChildObj = shieldChild;
        spawner.shieldArrow = shieldArrow;
        spawner.shield = shield;
        // Spawn point order is centre, left, right at z 60, which differs from the camera's
        // centre, right, left order.
        spawner.spawnPoints = new[] { Obj("SpawnCentre", null, new Vector3(0, 0, 60f)).transform,
            Obj("SpawnLeft", null, new Vector3(-2.3f, 0, 60f)).transform, Obj("SpawnRight", null, new Vector3(2.3f, 0, 60f)).transform };
        spawner.maxObstacles = 3;
        spawner.minRainbowCount = 15;
        spawner.maxRainbowCount = 21;
        // Speeds are negative, so objects move toward -z. Should speed change by 0.5 at a time, 24
        // steps go from -18 to -30.
        spawner.startSpeed = -18f;
        spawner.maxSpeed = -30f;
        spawner.speedIncreaseAmount = 0.5f;
        // Should spawn time fall by 0.05 at a time, ten steps go from 1.1 to 0.6.
        spawner.startSpawnTime = 1.1f;
        spawner.minSpawnTime = 0.6f;
        spawner.spawnTimeDecreaseAmount = 0.05f;
        spawner.standardDifficultyTimerMax = 5f;
        // Kids-mode values are slower throughout: speed -12 to -20, spawn time 1.4 to 0.9, and an
        // 8-second difficulty timer against 5.
        spawner.kidsStartSpeed = -12f;
        spawner.kidsMaxSpeed = -20f;
        spawner.kidsStartSpawnTime = 1.4f;
        spawner.kidsMinSpawnTime = 0.9f;
        spawner.kidsDifficultyTimerMax = 8f;
        spawner.maxShieldCount = 3;
        spawner.maxShieldWaitTime = 20f;
        spawner.shieldScore = 10;
        player.spawner = spawner;

        DialogueManager dialogue = new GameObject("DialogueManager").AddComponent<DialogueManager>();
        dialogue.camTransform = camObj.transform;
        dialogue.sentences = new[] { "Watch where you roll!", "I saw my whole life flash by.", "Is that all you've got?",
            "Nice try, ball.", "Strike? Not today." };

        GameObject idlePins = new GameObject("IdlePins");
        DelayIdleAnimations idleDelay = idlePins.AddComponent<DelayIdleAnimations>();
        Animation[] idleAnims = new Animation[3];
        for (int i = 0; i < 3; i++)
        {
            // Three idle pins at x -2.3, 0 and 2.3, 15 units along z, matching the three lanes.
            idleAnims[i] = Obj("IdlePin", idlePins.transform, new Vector3(-2.3f + i * 2.3f, 0, 15f)).AddComponent<Animation>();
        }

        // Screens
        GameObject canvas = Ui("Canvas", camObj.transform);
        coins.coinText = Label("CoinText", canvas.transform);

        GameObject settingsObj = Ui("Settings", canvas.transform);
        PlayerSettings settings = settingsObj.AddComponent<PlayerSettings>();
        Platform platform = settingsObj.AddComponent<Platform>();
        GameObject settingsPanel = Ui("SettingsMenu", settingsObj.transform);
        // Sprites built only by name, for PlayerSettings to set on its toggle buttons.
        settings.onBtn = new Sprite { name = "On" };
        settings.offBtn = new Sprite { name = "Off" };
        settings.musicSource = music.source;
        settings.audioBtn = Btn("AudioButton", settingsPanel.transform, settings.MuteAudio).GetComponent<Image>();
        settings.musicBtn = Btn("MusicButton", settingsPanel.transform, settings.MuteMusic).GetComponent<Image>();
        // Two kids-mode buttons with the same name and the same handler; Platform keeps one as its
        // android button and the other as its ios button.
        platform.kidsMode_android_btn = Btn("KidsModeButton", settingsPanel.transform, settings.EnableKidsMode).gameObject;
        platform.kidsMode_ios_btn = Btn("KidsModeButton", settingsPanel.transform, settings.EnableKidsMode).gameObject;
        platform.kidsMode_android_image = platform.kidsMode_android_btn.GetComponent<Image>();
        platform.kidsMode_ios_image = platform.kidsMode_ios_btn.GetComponent<Image>();
        settings.screenShakeBtn = Btn("ScreenShakeButton", settingsPanel.transform, settings.ScreenShakeBtnClick).GetComponent<Image>();
        settings.hapticBtn = Btn("HapticButton", settingsPanel.transform, settings.OffHaptic).GetComponent<Image>();
        settings.restoreBtn = Btn("RestoreButton", settingsPanel.transform, settings.RestoreIAP).GetComponent<Image>();
        // Btn with null adds only the click sound. GameManager.CloseSettings is added at the end
        // of Build, once GameManager exists.
        Button backButton = Btn("BackButton", settingsPanel.transform, null);
        platform.settings = settings;
        platform.haptic_btn = settings.hapticBtn.gameObject;
        platform.restoteIAP_btn = settings.restoreBtn.gameObject;
        platform.unityAds = adManager.gameObject;
        platform.heyzapAds = heyzapBanner;
        spawner.settings = settings;

        GameObject mainMenu = Ui("MainMenu", canvas.transform);
        // Gets restart.OnSettingsBtnClick once Restart exists, so both settings buttons open
        // settings through Restart.
        Button mainSettingsButton = Btn("SettingsButton", mainMenu.transform, null);
        platform.removeAds_main_btn = Btn("RemoveAdsButton", mainMenu.transform, purchaser.BuyProduct).gameObject;
        // The leaderboard is a 3D collider on the main menu at x -2.07, raising "show_leaderboard"
        // when clicked. PauseCollider below sits at the mirrored x 2.07.
        GameObject leaderboard = Block("Leaderboard", mainMenu.transform, new Vector3(-2.07f, 3.44f, 8f), new Vector3(1.2f, 1.2f, 0.2f), "Untagged");
        leaderboard.AddComponent<TriggerEventOnClick>().eventName = "show_leaderboard";

        UnlockBall unlockBall = new GameObject("UnlockBall").AddComponent<UnlockBall>();
        unlockBall.source = Audio(unlockBall.gameObject);
        unlockBall.names = ballNames;
        // One Material per name, built in the same loop order, so skins[i] is Mat(ballNames[i]).
        unlockBall.skins = new Material[ballNames.Length];
        for (int i = 0; i < ballNames.Length; i++)
        {
            unlockBall.skins[i] = Mat(ballNames[i]);
        }
        unlockBall.lockMat = Mat("Locked");
        unlockBall.lockedColour = new Color(0.5f, 0.5f, 0.5f);
        unlockBall.whoosh = Clip("Whoosh");
        unlockBall.skinSwap = Clip("SkinSwap");
        unlockBall.reward = Clip("Reward");
        unlockBall.camShake = camShake;
        unlockBall.coins = coins;
        player.unlockBall = unlockBall;

        GameObject selectBall = Ui("SelectBall", canvas.transform);
        unlockBall.nameText = Label("BallNameText", selectBall.transform);
        unlockBall.playBtn = Btn("PlayButton", selectBall.transform, unlockBall.OnPlayBtnClick).GetComponent<Image>();
        // The play button's Image also serves as its raycast target.
        unlockBall.playBtnRaycastTarget = unlockBall.playBtn;
        Btn("LeftButton", selectBall.transform, unlockBall.Scrolleft);
        Btn("RightButton", selectBall.transform, unlockBall.ScrollRight);
        unlockBall.unlockTextAnim = Ui("LockedBadge", selectBall.transform).AddComponent<Animator>();
        GameObject previewBall = Obj("PreviewBall", selectBall.transform, new Vector3(0, -1.5f, 9f));
        unlockBall.previewBall = Art(previewBall, "PreviewBall");
        unlockBall.previewBallAnim = previewBall.AddComponent<Animation>();
        // The preview particles are a child of the preview ball and move with it.
        unlockBall.particles = Obj("PreviewParticles", previewBall.transform, Vector3.zero).AddComponent<ParticleSystem>();

        GameObject unlockPanel = Ui("UnlockBallMenu", canvas.transform);
        Button unlockButton = Btn("UnlockButton", unlockPanel.transform, unlockBall.UnlockRandomSkin);
        unlockBall.unlockBtn = unlockButton.GetComponent<Image>();
        unlockBall.unlockBtnAnim = unlockButton.gameObject.AddComponent<Animation>();
        unlockBall.sequenceBall = Art(Obj("SequenceBall", unlockPanel.transform, new Vector3(0, -1f, 9f)), "SequenceBall");
        RandomParticles unlockParticles = Obj("UnlockParticles", unlockPanel.transform, new Vector3(0, -1f, 9f)).AddComponent<RandomParticles>();
        // Four effects share a 1.5×1.5 area and a 0.1 delay.
        unlockParticles.area = new Vector3(1.5f, 1.5f, 0);
        unlockParticles.delay = 0.1f;
        unlockParticles.effects = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
        {
            unlockParticles.effects[i] = Obj("UnlockEffect", unlockParticles.transform, Vector3.zero).AddComponent<ParticleSystem>();
        }
        unlockBall.randomParticles = unlockParticles;

        GameObject gamePanel = Ui("GamePanel", canvas.transform);
        // The score label starts at "0".
        score.scoreText = Label("ScoreText", gamePanel.transform, "0");
        GameObject banner = Ui("ChallengeBanner", gamePanel.transform);
        ChallengesManager challenges = new GameObject("ChallengesManager").AddComponent<ChallengesManager>();
        challenges.bannerAnim = banner.AddComponent<Animation>();
        challenges.challengeTxt = Label("ChallengeText", banner.transform);
        challenges.progressTxt = Label("ChallengeProgressText", banner.transform);
        challenges.challengeReward = 25;
        challenges.coins = coins;
        challenges.source = Audio(challenges.gameObject);
        challenges.rewardClip = Clip("ChallengeReward");
        challenges.camShake = camShake;
        // Five challenges, one per ChallengeTypes value in enum order, each with three goals.
        // Every type string starts with a space.
        challenges.challenges = new[] {
            new Challenge { challengeType = ChallengeTypes.RegPins, goals = new[] { 25, 50, 100 }, description = "Hit", type = " pins" },
            new Challenge { challengeType = ChallengeTypes.YellowPins, goals = new[] { 3, 5, 10 }, description = "Hit", type = " yellow pins" },
            new Challenge { challengeType = ChallengeTypes.BluePins, goals = new[] { 3, 5, 10 }, description = "Hit", type = " blue pins" },
            new Challenge { challengeType = ChallengeTypes.Ramps, goals = new[] { 1, 2, 3 }, description = "Jump off", type = " ramps" },
            new Challenge { challengeType = ChallengeTypes.Shields, goals = new[] { 1, 2, 3 }, description = "Collect", type = " shields" } };

        PauseGame pause = gamePanel.AddComponent<PauseGame>();
        // The pause button only has an Image, with no Button; clicks reach PauseGame through the
        // "Pause"-tagged collider.
        pause.pauseBtn = Ui("PauseButton", gamePanel.transform);
        pause.pauseBtn.AddComponent<Image>();
        pause.pauseBtnCollider = Block("PauseCollider", gamePanel.transform, new Vector3(2.07f, 3.44f, 8f), new Vector3(1.2f, 1.2f, 0.2f), "Pause");
        pause.countdownText = Label("CountdownText", gamePanel.transform);
        pause.countdownText.gameObject.SetActive(false);
        pause.pauseUI = Ui("PauseMenu", gamePanel.transform);
        pause.pauseRaycaster = pause.pauseUI.AddComponent<GraphicRaycaster>();
        // The pause menu's raycaster starts disabled and the menu starts hidden.
        pause.pauseRaycaster.enabled = false;
        // The resume button is wired to pause.Pause, the same method the pause flow uses.
        Btn("ResumeButton", pause.pauseUI.transform, pause.Pause);
        Btn("QuitButton", pause.pauseUI.transform, pause.Quit);
        pause.pauseUI.SetActive(false);
        pause.playerController = player;
        pause.rainbowMode = rainbow;
        pause.cam = cam;
        pause.eventSystem = eventSystem;
        pause.btnClick = buttonClick;

        GameObject restartPanel = Ui("RestartMenu", canvas.transform);
        Restart restart = restartPanel.AddComponent<Restart>();
        restart.source = Audio(restartPanel);
        restart.pop = Clip("Pop");
        restart.score = score;
        // The score uses TMP_Text while the best score uses Text; Program's show command prints
        // both kinds.
        restart.scoreText = Ui("RestartScoreText", restartPanel.transform).AddComponent<TMP_Text>();
        restart.highscoreText = Label("HighscoreText", restartPanel.transform);
        restart.bestTxtAnim = restart.highscoreText.gameObject.AddComponent<Animation>();
        // The order is restart, settings, balls; restartButtons[i] and buttonAnims[i] below come
        // from the same index, so they describe the same button.
        Button[] restartButtons = { Btn("RestartButton", restartPanel.transform, restart.OnRestartBtnClick),
            Btn("SettingsButton", restartPanel.transform, restart.OnSettingsBtnClick), Btn("BallsButton", restartPanel.transform, restart.OnBallUnlockBtnClick) };
        restart.restartButtons = new Image[3];
        restart.buttonAnims = new Animation[3];
        for (int i = 0; i < 3; i++)
        {
            restart.restartButtons[i] = restartButtons[i].GetComponent<Image>();
            restart.buttonAnims[i] = restartButtons[i].gameObject.AddComponent<Animation>();
        }
        // The main menu's settings button shares Restart's handler.
        mainSettingsButton.onClick.AddListener(restart.OnSettingsBtnClick);
        platform.removeAds_restart_btn = Btn("RemoveAdsButton", restartPanel.transform, purchaser.BuyProduct).gameObject;

        RewardSystem reward = Ui("RewardBar", restartPanel.transform).AddComponent<RewardSystem>();
        reward.rewardSlider = reward.gameObject.AddComponent<Slider>();
        reward.progressText = Label("ProgressText", reward.transform);
        reward.startSliderSpeed = 20f;
        // The bar runs to 100, and the slider sits on the RewardBar object itself.
        reward.maxValue = 100;
        reward.pooler = pooler;
        reward.camShake = camShake;
        reward.unlockBall = unlockBall;
        reward.restart = restart;
        reward.source = Audio(reward.gameObject);
        reward.progressBarClip = Clip("ProgressBar");
        reward.rewardClip = Clip("Reward");
        reward.musicTransition = music;
        challenges.rewardSystem = reward;
        // In the completed-challenge banner, the progress text and the check mark start hidden.
        GameObject completeBanner = Ui("CompleteChallengeBanner", restartPanel.transform);
        challenges.completeBannerAnim = completeBanner.AddComponent<Animation>();
        challenges.completeChallengeTxt = Label("CompleteChallengeText", completeBanner.transform);
        challenges.completeProgressTxt = Label("CompleteProgressText", completeBanner.transform);
        challenges.completeProgressTxt.gameObject.SetActive(false);
        challenges.check = Ui("Check", completeBanner.transform);
        challenges.check.SetActive(false);

        ContinueGame continueGame = Ui("ContinueGame", canvas.transform).AddComponent<ContinueGame>();
        // ContinueGame.Revive and NoButton both return at once unless this panel is active, so
        // until ShowContinue opens it neither acts.
        continueGame.continuePanel = Ui("ContinuePanel", continueGame.transform);
        CheckPercent percent = Label("PercentText", continueGame.continuePanel.transform).gameObject.AddComponent<CheckPercent>();
        percent.score = score;
        continueGame.countdownText = Label("ContinueCountdownText", continueGame.continuePanel.transform);
        Btn("ContinueButton", continueGame.continuePanel.transform, continueGame.ContinueButton);
        Btn("NoButton", continueGame.continuePanel.transform, continueGame.NoButton);
        continueGame.continuePanel.SetActive(false);
        // resumeText is a child of ContinueGame, not of the panel, so it can show after Revive
        // hides the panel.
        continueGame.resumeText = Label("ResumeText", continueGame.transform);
        continueGame.resumeText.gameObject.SetActive(false);
        // With 5 seconds, CeilToInt shows 5 down to 1: at 4.2 seconds left it shows 5, and at 0.3
        // it shows 1.
        continueGame.continueTime = 5f;
        // A revive clears obstacles within 20 units; a shield clears within
        // player.shieldClearDistance of 12.
        continueGame.clearDistance = 20f;
        continueGame.playerController = player;
        continueGame.spawner = spawner;
        continueGame.pooler = pooler;
        continueGame.score = score;
        player.continueGame = continueGame;

        // The copy holds every AudioCheck made by Audio above. Pins add their AudioCheck directly,
        // not through Audio, so theirs are not in the list.
        settings.audioSources = audioChecks.ToArray();

        // GameManager last: its Start opens the main menu once the others have started
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.mainMenuPanel = mainMenu;
        gameManager.gamePanel = gamePanel;
        gameManager.restartPanel = restartPanel;
        gameManager.settingsPanel = settingsPanel;
        gameManager.selectBallPanel = selectBall;
        gameManager.unlockBallPanel = unlockPanel;
        gameManager.score = score;
        gameManager.spawner = spawner;
        gameManager.pooler = pooler;
        gameManager.floorManager = floor;
        gameManager.dialogueManager = dialogue;
        gameManager.playerController = player;
        gameManager.challengesManager = challenges;
        gameManager.musicTransition = music;
        gameManager.restart = restart;
        gameManager.rewardSystem = reward;
        gameManager.unlockBall = unlockBall;
        gameManager.continueGame = continueGame;
        gameManager.delayIdleAnimations = idleDelay;
        gameManager.idleAnims = idleAnims;
        gameManager.idlePins = idlePins;
        // GameManager.Update calls spawner.StateTransition after each 8 seconds spent in a threat
        // level.
        gameManager.stateTransitionTime = 8f;
        // Added only now because CloseSettings needs the GameManager instance; Btn already added
        // the click sound.
        backButton.onClick.AddListener(gameManager.CloseSettings);
        player.gameManager = gameManager;
        dialogue.gm = gameManager;
        unlockBall.gameManager = gameManager;
        restart.gameManager = gameManager;
        reward.gameManager = gameManager;
        pause.gameManager = gameManager;
        continueGame.gameManager = gameManager;
    }

    // Obstacles
    static GameObject PopcornBoxPrefab()
    {
        // The popcorn box is a moving template with a box in the left or right lane.
        GameObject root = Template("PopcornBox", true);
        GameObject box = Placed(root.transform, "Box", new Vector3(1.6f, 1.4f, 1.6f), -2.3f, 2.3f);
        RandomPosition place = box.GetComponent<RandomPosition>();
        place.hasShadow = true;
        place.shadow = Shadow(root.transform, box.transform);
        RotateToTarget rotate = box.AddComponent<RotateToTarget>();
        // Should it turn at a steady 100 degrees a second from 0, reaching -25 degrees on x takes
        // 0.25 seconds.
        rotate.targetRot = new Vector3(-25f, 0, 0);
        rotate.rotSpeed = 100f;
        PopcornBox popcorn = box.AddComponent<PopcornBox>();
        popcorn.fallenShadowPosition = Shadow(root.transform, box.transform);
        // shadows[0] is the standing shadow and shadows[1] the fallen one; SwapShadow(1) below
        // picks the fallen one.
        popcorn.shadows = new[] { place.shadow.gameObject, popcorn.fallenShadowPosition.gameObject };
        popcorn.resetEvent = new UnityEvent();
        // On reset, the fallen shadow's CheckPosition runs.
        popcorn.resetEvent.AddListener(popcorn.fallenShadowPosition.CheckPosition);
        popcorn.movingPopcorn = new LerpToTarget[2];
        popcorn.physicsPopcorn = new RandomForce[2];
        popcorn.popcornPieces = new Transform[4];
        popcorn.startPoints = new Transform[4];
        // Four pieces start 1 above the box. Pieces 0 and 1 glide to fixed targets; pieces 2 and 3
        // get physics and fill physicsPopcorn at 0 and 1.
        for (int i = 0; i < 4; i++)
        {
            popcorn.startPoints[i] = Obj("StartPoint", box.transform, new Vector3(0, 1f, 0)).transform;
            popcorn.popcornPieces[i] = Obj("Popcorn", box.transform, new Vector3(0, 1f, 0)).transform;
            if (i < 2)
            {
                LerpToTarget lerp = popcorn.popcornPieces[i].gameObject.AddComponent<LerpToTarget>();
                // Targets: piece 0 at x -0.3, z -2.5; piece 1 at x 0.3, z -3.5; both at y 0.1.
                lerp.target = Obj("PopcornTarget", box.transform, new Vector3(i * 0.6f - 0.3f, 0.1f, -2.5f - i)).transform;
                lerp.speed = 4f;
                popcorn.movingPopcorn[i] = lerp;
            }
            else
            {
                popcorn.popcornPieces[i].gameObject.AddComponent<Rigidbody>();
                RandomForce force = popcorn.popcornPieces[i].gameObject.AddComponent<RandomForce>();
                force.parentObj = box.transform;
                popcorn.physicsPopcorn[i - 2] = force;
            }
        }
        DistanceToPlayer distance = box.AddComponent<DistanceToPlayer>();
        // At the -22 distance mark, thisEvent starts the box's turn and extraEvent swaps to the
        // fallen shadow.
        distance.minDist = -22f;
        distance.thisEvent = new UnityEvent();
        distance.thisEvent.AddListener(rotate.StartRotation);
        distance.callExtraEvent = true;
        distance.extraEvent = new UnityEvent();
        distance.extraEvent.AddListener(() => popcorn.SwapShadow(1));
        return root;
    }

    static GameObject SauceBottlePrefab()
    {
        GameObject root = Template("SauceBottle", true);
        // The root gets a MeshFilter for the two bottle meshes below.
        root.AddComponent<MeshFilter>();
        GameObject model = Block("Bottle", root.transform, Vector3.zero, new Vector3(1f, 1.4f, 1f));
        GameObject particles = Obj("SauceParticles", model.transform, new Vector3(0, 1.4f, 0));
        particles.AddComponent<ParticleSystemRenderer>();
        SauceBottle bottle = root.AddComponent<SauceBottle>();
        bottle.sauceParticles = particles.AddComponent<ParticleSystem>();
        // Two meshes and two sauce materials, listed in the same order.
        bottle.bottleMeshes = new[] { new Mesh { name = "KetchupBottle" }, new Mesh { name = "MustardBottle" } };
        bottle.sauceMaterials = new[] { Mat("Ketchup"), Mat("Mustard") };
        // The sauce collider, tagged "Sauce", is centred 4 behind the root and 6 long, so it spans
        // z -7 to -1. Box puts its centre at y 0.15.
        bottle.sauceCollider = Block("Sauce", root.transform, new Vector3(0, 0, -4f), new Vector3(1.8f, 0.3f, 6f), "Sauce");
        bottle.bottleAnim = model.AddComponent<Animation>();
        DistanceToPlayer distance = root.AddComponent<DistanceToPlayer>();
        // At -30, thisEvent plays the bottle animation and extraEvent fires the sauce.
        distance.minDist = -30f;
        distance.thisEvent = new UnityEvent();
        distance.extraEvent = new UnityEvent();
        distance.thisEvent.AddListener(bottle.PlayBottleAnim);
        distance.callExtraEvent = true;
        distance.extraEvent.AddListener(bottle.FireSauce);
        return root;
    }

    /// <summary>
    /// Builds a moving template whose block swings between two marks.
    /// </summary>
    static GameObject Roller(string name, Vector3 size, float rotSpeed)
    {
        GameObject root = Template(name, true);
        GameObject roller = Block(name, root.transform, Vector3.zero, size);
        // Block put the collider centre at half height; here it goes back to the object's origin.
        // The marks are raised by size.y / 2 instead, so a donut of height 1.4 moves at y 0.7.
        roller.GetComponent<BoxCollider>().center = Vector3.zero;
        SideToSide side = roller.AddComponent<SideToSide>();
        side.rotSpeed = rotSpeed;
        // The two marks sit at x -2.3 and 2.3, the outer lanes.
        side.targetPositions = new[] { Obj("Position", root.transform, new Vector3(-2.3f, size.y / 2f, 0)).transform,
            Obj("Position", root.transform, new Vector3(2.3f, size.y / 2f, 0)).transform };
        return root;
    }

    /// <summary>
    /// Builds one block per x, each 1.6 wide and 1 deep at the given height, under a Row at z. With
    /// no xs, the row is empty.
    /// </summary>
    static GameObject Row(Transform parent, float z, float height, params float[] xs)
    {
        GameObject row = Obj("Row", parent, new Vector3(0, 0, z));
        foreach (float x in xs)
        {
            Block("Block", row.transform, new Vector3(x, 0, 0), new Vector3(1.6f, height, 1f));
        }
        return row;
    }

    /// <summary>
    /// The obstacle sits at the parent's origin. Its RandomPosition marks are siblings under the
    /// same parent, one per x.
    /// </summary>
    static GameObject Placed(Transform parent, string name, Vector3 size, params float[] xs)
    {
        GameObject obj = Block(name, parent, Vector3.zero, size);
        obj.AddComponent<RandomPosition>().positions = Marks(parent, xs);
        return obj;
    }

    /// <summary>
    /// Each shadow gets marks at x 2.6 and -2.6 under the parent and follows the given caster.
    /// </summary>
    static ShadowPosition Shadow(Transform parent, Transform caster)
    {
        ShadowPosition shadow = Obj("Shadow", parent, Vector3.zero).AddComponent<ShadowPosition>();
        shadow.shadowPositions = Marks(parent, 2.6f, -2.6f);
        shadow.parentTransform = caster;
        return shadow;
    }

    /// <summary>
    /// Makes one "Position" child per x at y 0 and z 0, in the order given.
    /// </summary>
    static Transform[] Marks(Transform parent, params float[] xs)
    {
        Transform[] marks = new Transform[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            marks[i] = Obj("Position", parent, new Vector3(xs[i], 0, 0)).transform;
        }
        return marks;
    }

    // Pins and effects
    static GameObject PinPrefab(string name, string tag)
    {
        GameObject root = Template(name, true);
        root.tag = tag;
        root.layer = 8;
        Box(root, new Vector3(0.8f, 1.5f, 0.8f));
        root.AddComponent<Rigidbody>();
        // This AudioSource and AudioCheck skip Audio, so they are not gathered into
        // settings.audioSources.
        root.AddComponent<AudioSource>();
        root.AddComponent<AudioCheck>();
        Pin pin = root.AddComponent<Pin>();
        GameObject model = Obj("PinModel", root.transform, Vector3.zero);
        model.AddComponent<Animation>();
        // The pin's material is named after the pin itself, such as "Pin" or "CoinBoostPin".
        Art(model, name);
        pin.pinTransform = model.transform;
        pin.shadow = Obj("Shadow", root.transform, Vector3.zero);
        DialogueTrigger trigger = root.AddComponent<DialogueTrigger>();
        GameObject bubble = Ui("SpeechBubble", root.transform);
        // The speech bubble sits 3 above the pin and moves with it.
        bubble.transform.localPosition = new Vector3(0, 3f, 0);
        trigger.speechBubble = bubble.AddComponent<Animation>();
        trigger.dialogueText = Label("DialogueText", bubble.transform);
        return root;
    }

    /// <summary>
    /// With a null parent the effect is a scene object; with prefabs as parent it is a template.
    /// </summary>
    static GameObject Effect(string name, float wait, Transform parent)
    {
        GameObject effect = Obj(name, parent, Vector3.zero);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<ObjectDestroy>().Wait = wait;
        return effect;
    }

    // Building blocks
    static GameObject Template(string name, bool moves)
    {
        // Every template goes under the inactive holder; moves adds LinearObjectMovement.
        GameObject template = Obj(name, prefabs, Vector3.zero);
        if (moves)
        {
            template.AddComponent<LinearObjectMovement>();
        }
        return template;
    }

    static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        GameObject obj = new GameObject(name);
        // The parent is set before the position, so localPosition is measured from the parent;
        // with null it is a world position.
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        return obj;
    }

    static GameObject Block(string name, Transform parent, Vector3 localPosition, Vector3 size, string tag = "Obstacle")
    {
        GameObject obj = Obj(name, parent, localPosition);
        // The tag defaults to "Obstacle" unless the caller passes another.
        obj.tag = tag;
        Box(obj, size);
        return obj;
    }

    static void Box(GameObject obj, Vector3 size)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        // The centre is raised by half the height, so the collider's base sits at the object's
        // origin: size y 1.5 gives a centre of 0.75 and a span of 0 to 1.5.
        box.center = new Vector3(0, size.y / 2f, 0);
        box.size = size;
    }

    static GameObject Ui(string name, Transform parent)
    {
        GameObject obj = new GameObject(name, typeof(RectTransform));
        // Setting transform.parent keeps the old world pose, so position and rotation are zeroed
        // afterwards to sit on the parent's origin.
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        return obj;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject obj = Ui(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        // The click sound is added first, so it comes before the button's own handler in the
        // listener list. With a null onClick, the sound is the button's only listener.
        button.onClick.AddListener(buttonClick.PlayButtonClick);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static AudioSource Audio(GameObject obj)
    {
        AudioSource source = obj.AddComponent<AudioSource>();
        // Each source gets a matching AudioCheck on the same object, recorded for
        // settings.audioSources.
        audioChecks.Add(obj.AddComponent<AudioCheck>());
        return source;
    }

    static RandomAudioClip Clips(GameObject obj, string name, int count)
    {
        RandomAudioClip random = obj.AddComponent<RandomAudioClip>();
        random.clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            // Names count from 1: "Talk" with count 4 gives Talk1 to Talk4.
            random.clips[i] = Clip(name + (i + 1));
        }
        return random;
    }

    static Renderer Art(GameObject obj, string materialName)
    {
        Renderer renderer = obj.AddComponent<Renderer>();
        renderer.material = Mat(materialName);
        return renderer;
    }

    /// <summary>
    /// Builds a new clip on each call; only its name is set.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Each call makes a separate material, even for a name used before.
    /// </summary>
    static Material Mat(string name) => new Material(name);
}
