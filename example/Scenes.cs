// The scenes, built in code as the editor's scene files would hold them: "WorldMap", and "Level1"
// to "Level3", which share one layout. Speeds, times and positions are chosen so that every job
// can be reached by playing: hitting every hazard after missing the carrot lets the fox catch up.
using UnityEngine;

/// <summary>
/// Builds every scene from code. Each builder only creates objects and components and sets their
/// fields. The components added here wire themselves up, for instance by registering with
/// GameManager or WorldManager in Awake.
/// </summary>
public static class Scenes
{
    /// <summary>Creates the music once, registers the scenes and loads the world map.</summary>
    public static void Start()
    {
        // Music is made here once rather than in a scene builder. Its Awake calls
        // DontDestroyOnLoad, so the same player outlives every LoadLevel, and Music.Play finds
        // these clips by the names given to Clip.
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>().Clips = new[] { Clip("music_world"), Clip("music_jungle") };
        Engine.RegisterScene("WorldMap", WorldMap);
        // All three stages use the one Level builder, which is given no stage number, so Level1,
        // Level2 and Level3 get the same layout.
        for (int stage = 1; stage <= 3; stage++)
            Engine.RegisterScene("Level" + stage, Level);
        Application.LoadLevel("WorldMap");
        Engine.Frame();
    }

    static void WorldMap()
    {
        GameObject camera = Make("Camera", 0, 0, null, "MainCamera");
        camera.AddComponent<Camera>();
        Follow follow = camera.AddComponent<Follow>();

        // Points 6 and 7 were added after 5 and sit in the other order.
        GameObject path = Make("WorldPath", 0, 0);
        // Each tuple is a point's name and local position. As children of WorldPath at the origin,
        // these are also their world positions, e.g. point 4 at (6, 0).
        foreach ((string name, float x, float y) in new[] { ("1", 0f, 0f), ("2", 2f, 1f), ("3", 4f, 1f), ("4", 6f, 0f), ("5", 8f, -1f), ("7", 12f, 0f), ("6", 10f, -1f) })
            Make(name, x, y, path.transform);
        // WorldPath is attached only after all seven points are its children.
        path.AddComponent<WorldPath>();

        for (int stage = 1; stage <= 3; stage++)
        {
            // stage * 3 - 2 picks points 1, 4 and 7 for stages 1 to 3, so the markers go to (0,
            // 1), (6, 1) and (12, 1), one unit above their points.
            Transform point = path.transform.FindChild((stage * 3 - 2).ToString());
            GameObject marker = Make("Stage" + stage, point.position.x, point.position.y + 1);
            marker.AddComponent<SpriteRenderer>();
            // A solid 1 by 1 box gives each marker a collider of its own.
            Box(marker, 1, 1, false);
            GameObject text = Make("StageTxt", 0, 0, marker.transform);
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
            StageSelect select = marker.AddComponent<StageSelect>();
            select.Stage = stage;
            select.ConnectedPath = point;
        }

        GameObject bunny = Make("WorldBunny", 0, 0);
        bunny.AddComponent<SpriteRenderer>();
        // The bunny starts at point 1, which is also where Make put it, at the origin; the camera
        // follows it.
        bunny.AddComponent<WorldBunny>().CurrentPath = path.transform.FindChild("1");
        follow.Target = bunny.transform;
        GameObject fox = Make("WorldFox", 0, 0);
        fox.AddComponent<SpriteRenderer>();
        fox.AddComponent<WorldFox>().FrameRetardiation = 30;

        GameObject levelSelect = Make("LevelSelect", 0, 0);
        // The Window child is made before LevelSelect is added, since LevelSelect's Awake finds
        // and hides a child named Window; StoreWindow below needs the same order.
        GameObject window = Make("Window", 0, 0, levelSelect.transform);
        window.AddComponent<UISprite>();
        // The left side is evaluated first, so LevelSelect's Awake runs before Title is assigned;
        // Title sits at (0, 1) inside the hidden window.
        levelSelect.AddComponent<LevelSelect>().Title = Make("Title", 0, 1, window.transform).AddComponent<UILabel>();
        GameObject store = Make("StoreWindow", 0, 0);
        Make("Window", 0, 0, store.transform).AddComponent<UISprite>();
        store.AddComponent<StoreWindow>();

        GameObject critter = Make("Critter", 6, 3);
        critter.AddComponent<SpriteRenderer>();
        Box(critter, 4, 2, false);
        RandomPathing2D walk = critter.AddComponent<RandomPathing2D>();
        walk.MinWaitTime = 1;
        walk.MaxWaitTime = 3;
        walk.Speed = 1;
        walk.IsFacingRight = true;

        // A corner view fitted to two markers that stay put on the screen.
        GameObject corner = Make("ViewportCamera", 0, 0);
        corner.AddComponent<Camera>();
        UIViewport viewport = corner.AddComponent<UIViewport>();
        // Both markers are children of the main camera, so they move with it. Relative to it they
        // bound a 4 by 2 area from (-8, 4) to (-4, 2), up and to the left.
        viewport.topLeft = Make("ViewportTopLeft", -8, 4, camera.transform).transform;
        viewport.bottomRight = Make("ViewportBottomRight", -4, 2, camera.transform).transform;

        GameObject particles = Make("Particles", 0, 4);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<Renderer>();
        particles.AddComponent<ParticleForeground>();

        // Created last, so its Awake runs when every other object of the world map already exists.
        Make("InitializeWorld", 0, 0).AddComponent<InitializeWorld>();
    }

    static void Level()
    {
        GameObject camera = Make("Camera", 0, 0, null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();
        Follow follow = camera.AddComponent<Follow>();
        // Activator, 14 units ahead of the camera, and Desactivator, 16 behind, are 40-unit-tall
        // trigger strips parented to the camera, so they sweep along the level with it.
        Box(Make("Activator", 14, 0, camera.transform, "Activator"), 1, 40, true);
        Box(Make("Desactivator", -16, 0, camera.transform, "Desactivator"), 1, 40, true);
        GameObject background = Make("Background", 0, 0);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<Parallax>().Factor = 0.5f;
        // Ground is centred at x 600 and 1400 wide, spanning -100 to 1300. At y -1 with height 2
        // its top is y 0, where the bunny's 1 by 1 box, centred at 0.5, rests.
        Box(Make("Ground", 600, -1), 1400, 2, false);

        GameObject bunny = Make("Bunny", 0, 0.5f, null, "Player");
        bunny.AddComponent<Rigidbody2D>().gravityScale = 3;
        Box(bunny, 1, 1, false);
        GameObject sprite = Make("BunnySprite", 0, 0, bunny.transform);
        Animator animator = sprite.AddComponent<Animator>();
        // The animator and the PlayerController both start disabled, so the bunny neither animates
        // nor runs until something enables them.
        animator.enabled = false;
        // Jump is paired with DisableJump and Run with EnableJump, the PlayerController methods
        // that gate a new jump.
        animator.Events["Jump"] = "DisableJump";
        animator.Events["Run"] = "EnableJump";
        sprite.AddComponent<BunnyAnimationEvent>();
        PlayerController player = bunny.AddComponent<PlayerController>();
        player.enabled = false;
        player.BunnySpriteRenderer = sprite.AddComponent<SpriteRenderer>();
        // The fox's MaxSpeed below equals this Speed of 10, so the 45-unit gap at the start holds
        // while the bunny runs normally. At speed 4 for 1 second the gap shrinks by 6, at 5 for 2
        // seconds by 10, and at 16 for 2 seconds it grows by 12.
        player.Speed = 10;
        player.CarrotSpeedModification = 16;
        player.RocheSpeedModification = 4;
        player.ScorpionSpeedModification = 5;
        player.CarrotBuffTime = 2;
        player.RocheDebuffTime = 1;
        player.ScorpionDebuffTime = 2;
        player.CarrotDisableGravity = true;
        player.AmadilloVelocity = new Vector3(0, 12, 0);
        player.ScorpionVelocity = new Vector3(0, 8, 0);
        player.JumpVelocity = 10;
        player.JumpHoldTime = 0.2f;
        follow.Target = bunny.transform;

        // Starts 45 units behind the bunny, level with it at y 0.5, with no body, only a trigger
        // box.
        GameObject fox = Make("Fox", -45, 0.5f);
        Box(fox, 1.5f, 1, true);
        Sound(fox, "fox_alarm");
        MoveTowards chase = fox.AddComponent<MoveTowards>();
        // MoveTowards starts disabled, so the fox stays put until it is enabled.
        chase.enabled = false;
        chase.Target = bunny.transform;
        chase.MaxSpeed = 10;
        GameObject foxSprite = Make("FoxSprite", 0, 0, fox.transform);
        foxSprite.AddComponent<Animator>().Events["Eat"] = "PlayAudio";
        foxSprite.AddComponent<SpriteRenderer>();
        Sound(foxSprite, "fox_eat");
        foxSprite.AddComponent<FoxAnimationEvent>();
        fox.AddComponent<Fox>();

        UIElements ui = Make("UI", 0, 0).AddComponent<UIElements>();
        ui.MusicButton = Make("MusicButton", 0, 0, ui.transform);
        ui.MusicButton.AddComponent<UISprite>();
        ui.MusicButton.AddComponent<MusicButton>();
        ui.StageTitleBackground = Make("StageTitleBackground", 0, 0, ui.transform).AddComponent<UISprite>();
        ui.StageTitleBackground.width = 600;
        ui.StageTitleBackground.height = 150;
        ui.StageTitle = Make("StageTitle", 0, 0, ui.transform).AddComponent<UILabel>();
        ui.BlackScreen = Make("BlackScreen", 0, 0, ui.transform).AddComponent<UISprite>();
        // The black screen starts fully transparent.
        ui.BlackScreen.alpha = 0;
        GameObject bar = Make("Bar", 0, 0, ui.transform);
        bar.AddComponent<UISprite>();
        bar.AddComponent<Bar>();
        Make("Initialize", 0, 0).AddComponent<Initialize>();

        // Along the ground: onlooker at 6, carrot 20, rock 50, trap 80 with the second onlooker
        // beside it at 84, then scorpion 115, armadillo 150, eagle 190, spider 230, tremor 265,
        // falling platform 300 and the golden carrot at 1200.
        Onlooker("Onlooker1", 6, Indegenous.IndigenousType.Normal);
        GameObject carrot = Thing("Carrot", 20, 0.5f, 1, 1, "Carrot");
        carrot.AddComponent<ParticleSystem>();
        carrot.AddComponent<Collectables>();
        // The rock keeps the Untagged tag; only the carrot, trap and golden carrot get tags of
        // their own.
        GameObject rock = Thing("Rock", 50, 0.5f, 1, 1, "Untagged");
        rock.AddComponent<ParticleSystem>();
        rock.AddComponent<Roches>();
        // The trap is 0.5 high at y 0.25, so it lies on the ground from y 0 to 0.5.
        Thing("Trap", 80, 0.25f, 1.5f, 0.5f, "Trap").AddComponent<Trap>();
        Onlooker("Onlooker2", 84, Indegenous.IndigenousType.Alterate);

        GameObject scorpion = Creature("Scorpion", 115, 1, 0.6f);
        // FindChild works because Creature names the child after its parent plus Animation.
        scorpion.transform.FindChild("ScorpionAnimation").gameObject.AddComponent<ScorpionCollision>();
        Scorpion walker = scorpion.AddComponent<Scorpion>();
        walker.Direction = Scorpion.ScorpionDirection.Left;
        walker.Speed = 3;

        GameObject armadillo = Creature("Armadillo", 150, 1.5f, 1);
        armadillo.transform.FindChild("ArmadilloAnimation").gameObject.AddComponent<ArmadilloCollision>();
        Armadillo roller = armadillo.AddComponent<Armadillo>();
        roller.Direction = Armadillo.ArmadilloDirection.Left;
        roller.Animation = Armadillo.ArmadilloAnimation.Roll;
        roller.Speed = 5;

        GameObject eagle = Thing("Eagle", 190, 8, 1.5f, 1, "Untagged");
        // Local to the eagle at (190, 8), A lies at (187, 0.5), level with the bunny, and B at
        // (220, 5).
        Make("A", -3, -7.5f, eagle.transform);
        Make("B", 30, -3, eagle.transform);
        eagle.AddComponent<EagleCollision>();
        eagle.AddComponent<Eagle>().Speed = 8;

        Thing("Spider", 230, 1.2f, 0.6f, 0.6f, "Untagged").AddComponent<SpiderCollision>();

        GameObject tremor = Thing("Tremor", 265, 0.5f, 1.5f, 1, "Untagged");
        tremor.AddComponent<Animator>();
        // TremorCollision.GetMouth finds this child by the name Mouth; it sits at the tremor's own
        // position.
        Make("Mouth", 0, 0, tremor.transform);
        tremor.AddComponent<TremorCollision>();

        GameObject platform = Make("FallingPlatform", 300, 0);
        // A 6-unit edge from x 297 to 303 at y 0, level with the ground's top.
        platform.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-3, 0), new Vector2(3, 0) };
        platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<ParticleSystem>();
        platform.AddComponent<FallingPlatform>().FallingTime = 1;

        // At x 1200 it stays on the ground, which ends at 1300.
        Thing("GoldenCarrot", 1200, 0.5f, 1, 1, "GoldenCarrot").AddComponent<Collectables>();
    }

    static void Onlooker(string name, float x, Indegenous.IndigenousType type)
    {
        GameObject onlooker = Make(name, x, 0.5f);
        Make("IndigenousAnimation", 0, 0, onlooker.transform).AddComponent<Animator>();
        onlooker.AddComponent<AudioSource>();
        Indegenous indegenous = onlooker.AddComponent<Indegenous>();
        indegenous.Type = type;
        indegenous.RunSpeed = 0.5f;
        indegenous.AudioClips = new[] { Clip("cheer"), Clip("shout") };
    }

    /// <summary>A body on the ground, with a child NameAnimation that holds its art and its trigger.</summary>
    static GameObject Creature(string name, float x, float reach, float height)
    {
        // Centred at half its height, the 1-wide solid body rests on the ground top at y 0; e.g.
        // the scorpion, 0.6 high, sits at y 0.3.
        GameObject creature = Make(name, x, height / 2);
        creature.AddComponent<Rigidbody2D>();
        Box(creature, 1, height, false);
        // The child trigger is reach wide and as tall as the body, centred on it. Its name, e.g.
        // ScorpionAnimation, is what Level looks up.
        Thing(name + "Animation", 0, 0, reach, height, "Untagged", creature.transform).AddComponent<Animator>();
        return creature;
    }

    /// <summary>A hazard or pickup: a trigger box, a sprite and its sound.</summary>
    static GameObject Thing(string name, float x, float y, float width, float height, string tag, Transform parent = null)
    {
        GameObject thing = Make(name, x, y, parent, tag);
        Box(thing, width, height, true);
        thing.AddComponent<SpriteRenderer>();
        // The clip is named after the object in lower case, e.g. Carrot gets carrot.
        Sound(thing, name.ToLowerInvariant());
        return thing;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set before localPosition, so x and y are relative to the parent, or world
        // coordinates when parent is null.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Trigger boxes report overlaps without blocking; solid ones collide.
        box.isTrigger = trigger;
    }

    static AudioClip Clip(string name)
    {
        // The clip carries only a name, which is what Music.Play compares.
        return new AudioClip { name = name };
    }

    static void Sound(GameObject go, string clip)
    {
        go.AddComponent<AudioSource>().clip = Clip(clip);
    }
}
