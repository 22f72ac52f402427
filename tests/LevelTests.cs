/*
 * Plays stage 1 through the Play helpers and checks each obstacle, pickup and UI element by the
 * bunny's speed, gravity, position, animator states and printed output. Most tests call Start for
 * a running level, then advance with Until, which runs frames until its condition holds and fails
 * after its limit, or with Run commands such as wait and tap. Until and Highest count 60 frames
 * per second, matching the stub's fixed 1/60 s frame. Game state is static, so tests run one after
 * another.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Level stops at the intro; the tap starts the run. Not Unity's Start message.
    /// </summary>
    static void Start()
    {
        Level();
        Run("tap");
    }

    /// <summary>
    /// Values checked below: 10 running, 16 boosted, 4 or 5 slowed, 0 held.
    /// </summary>
    static float Speed
    {
        get { return GameManager.Player.Speed; }
    }

    static Rigidbody2D Body
    {
        get { return Bunny.GetComponent<Rigidbody2D>(); }
    }

    [Fact]
    public void TheIntroTweensTheStageTitleIn()
    {
        Level();
        UILabel title = GameManager.UIElements.StageTitle;
        UISprite background = GameManager.UIElements.StageTitleBackground;
        Assert.Equal("Stage - 1 \n Tap to jump / Hold to jump higher", title.text);
        Assert.Equal(0, title.alpha);
        // Within a second the title background grows to 600 by 150, and the title and music button
        // fade fully in.
        Run("wait 1");
        Assert.Equal(600, background.width);
        Assert.Equal(150, background.height);
        Assert.Equal(1, title.alpha);
        Assert.Equal(1, GameManager.UIElements.MusicButton.GetComponent<UISprite>().alpha);
    }

    [Fact]
    public void ATapOutsideTheUIStartsTheLevel()
    {
        Level();
        // A click on the title is taken by the UI and leaves the player disabled; only the plain
        // tap starts the run.
        Run("send StageTitle OnClick");
        Assert.False(GameManager.Player.enabled);

        Run("tap");
        Assert.True(GameManager.Player.enabled);
        Assert.True(Find("BunnySprite").GetComponent<Animator>().enabled);
        Assert.True(GameManager.Fox.GetComponent<MoveTowards>().enabled);
        Assert.Equal("music_jungle", Find("Music").GetComponent<AudioSource>().clip.name);
        Run("wait 0.2");
        Assert.Equal(0, GameManager.UIElements.StageTitle.alpha);
        Assert.Equal(0, GameManager.UIElements.StageTitleBackground.alpha);
    }

    [Fact]
    public void TheBunnyRunsATapJumpsAndHoldingJumpsHigher()
    {
        Start();
        Run("wait 0.2");
        float x = Bunny.position.x;
        Run("tap");
        // 0.7 s gives 42 frames; the peak is the tap's jump height, and the run keeps going
        // meanwhile.
        float tapped = Highest(0.7f);
        Assert.InRange(Bunny.position.x - x, 7.2f, 7.5f);
        Assert.Contains("BunnySprite Run", Output);

        Run("hold 0.2");
        // Holding 0.2 s must top the tapped peak by over one unit.
        Assert.True(Highest(0.4f) > tapped + 1);
    }

    [Fact]
    public void TheCarrotBoostsTheBunnyForItsTime()
    {
        Start();
        // Until's default limit is 150 s, 9000 frames, for the run to reach the carrot.
        Until(() => Speed == 16);
        Assert.Equal(0, Body.gravityScale);
        Assert.False(Find("Carrot").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("Carrot").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("Carrot plays carrot", Output);
        // The boost lasts between 1.9 and 2.1 s, then gravity returns to its normal 3.
        Run("wait 1.9");
        Assert.Equal(16, Speed);
        Run("wait 0.2");
        Assert.Equal(3, Body.gravityScale);
    }

    [Fact]
    public void ARockSlowsTheBunnyAndStopsItsJumpsForAWhile()
    {
        Start();
        Until(() => Bunny.position.x > 16.2f);
        // Jumping at x 16.2 clears the carrot, whose sprite stays on, and lands on the rock.
        Run("tap");
        Until(() => Speed == 4);
        Assert.True(Find("Carrot").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Stumble", Find("BunnySprite").GetComponent<Animator>().state);
        Assert.False(Find("Rock").GetComponent<SpriteRenderer>().enabled);
        Run("wait 0.1");
        Assert.NotEqual(5, Camera.main.orthographicSize);
        // While stumbling, a tap doesn't jump: height stays at the ground's 0.5, to two decimals.
        Run("tap");
        Assert.Equal(0.5f, Bunny.position.y, 2);
        // About a second after the hit, speed is 10 and the camera size back at 5.
        Run("wait 0.9");
        Assert.Equal(10, Speed);
        Assert.Equal(5, Camera.main.orthographicSize);
    }

    [Fact]
    public void TheTrapHoldsTheBunnyAndItsOnlookerCheers()
    {
        Start();
        Until(() => Find("Trap").GetComponent<Trap>().IsTrapTriggered);
        float x = Bunny.position.x;
        Run("wait 0.9");
        // The trap holds the bunny at least 0.9 s and releases it by 1.1 s.
        Assert.Equal(x, Bunny.position.x);
        Assert.Equal("Cheer2", Find("Onlooker2").transform.FindChild("IndigenousAnimation").GetComponent<Animator>().state);
        Run("wait 0.2");
        Assert.True(Bunny.position.x > x);
    }

    [Fact]
    public void TheScorpionWalksOnceActivatedAndPuntsSlowsAndBlinksTheBunny()
    {
        Start();
        Transform scorpion = Find("Scorpion").transform;
        // The scorpion waits at 115 until the bunny passes 95; its punt sets speed 5 and sends the
        // bunny upward.
        Until(() => Bunny.position.x > 95);
        Assert.Equal(115, scorpion.position.x);
        Until(() => scorpion.position.x < 114.9f);
        Until(() => Speed == 5);
        Assert.Equal(180, scorpion.eulerAngles.z);
        Assert.True(Body.velocity.y > 0);
        Run("wait 0.2");
        // The blink shows as a blue channel off white; 2.1 s after the punt, speed is 10 again.
        Assert.NotEqual(Color.white.b, GameManager.Player.BunnySpriteRenderer.color.b);
        Run("wait 1.9");
        Assert.Equal(10, Speed);
    }

    [Fact]
    public void TheArmadilloRollsOnceActivatedAndPuntsTheBunny()
    {
        Start();
        Transform armadillo = Find("Armadillo").transform;
        Until(() => Bunny.position.x > 130);
        Assert.Equal(150, armadillo.position.x);
        Until(() => armadillo.position.x < 149.9f);
        Until(() => armadillo.eulerAngles.z == 180);
        // The armadillo's punt leaves an upward velocity of 12, to one decimal.
        Assert.Equal(12, Body.velocity.y, 1);
        Run("wait 0.1");
        Assert.NotEqual(5, Camera.main.orthographicSize);
    }

    [Fact]
    public void TheEagleFliesToAThenBAndCarriesTheBunny()
    {
        Start();
        Transform eagle = Find("Eagle").transform;
        // Point A is (187, 0.5, 0). Half a second after the grab, the eagle is up and right of A,
        // carrying the bunny within 0.2 units.
        Until(() => eagle.position == new Vector3(187, 0.5f, 0));
        Until(() => Speed == 0);
        Run("wait 0.5");
        Assert.InRange(Vector3.Distance(eagle.position, Bunny.position), 0, 0.2f);
        Assert.True(eagle.position.x > 187 && eagle.position.y > 0.5f);
        Run("wait 0.6");
        Assert.Equal(10, Speed);
    }

    [Fact]
    public void TheSpiderHoldsTheBunnyForASecond()
    {
        Start();
        Until(() => Bunny.position.x > 225);
        Until(() => Speed == 0);
        Assert.Contains("Spider plays spider", Output);
        // The hold lasts between 0.9 and 1.1 s.
        Run("wait 0.9");
        Assert.Equal(0, Speed);
        Run("wait 0.2");
        Assert.Equal(10, Speed);
    }

    [Fact]
    public void TheTremorSwallowsTheBunnyThenSpitsItOut()
    {
        Start();
        Until(() => Bunny.position.x > 260);
        Until(() => Speed == 0);
        Run("wait 0.4");
        // Swallowed, the bunny sits hidden at the Mouth; 1.6 s after the stop it is shown again
        // and spat upward faster than 40.
        Assert.Equal(Find("Mouth").transform.position, Bunny.position);
        Assert.False(GameManager.Player.BunnySpriteRenderer.enabled);
        Run("wait 1.2");
        Assert.True(GameManager.Player.BunnySpriteRenderer.enabled);
        Assert.Equal("Spit", Find("Tremor").GetComponent<Animator>().state);
        Assert.True(Body.velocity.y > 40);
    }

    [Fact]
    public void LandingOnTheFallingPlatformMakesItSinkAndVanish()
    {
        Start();
        GameObject platform = Find("FallingPlatform");
        Until(() => platform.transform.position.y < 0);
        Run("wait 1");
        // One second after sinking below 0, it rests at -1, to three decimals.
        Assert.Equal(-1, platform.transform.position.y, 3);
        Assert.False(platform.GetComponent<EdgeCollider2D>().enabled);
        Assert.False(platform.GetComponent<SpriteRenderer>().enabled);
        Assert.True(platform.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void OnlookersSitRunAfterTheBunnyStandBesideItAndLeaveWhenFar()
    {
        Start();
        Transform onlooker = Find("Onlooker1").transform;
        Animator animator = onlooker.FindChild("IndigenousAnimation").GetComponent<Animator>();
        Assert.Equal("Sit1", animator.state);
        Until(() => animator.state == "Run1");
        Assert.Contains("Onlooker1/IndigenousAnimation Standing1", Output);
        float x = onlooker.position.x;
        Run("wait 1");
        Assert.True(onlooker.position.x > x);
        // Find gives null once the onlooker has gone, when the bunny is 1000 to 1001 units ahead.
        Until(() => Find("Onlooker1") == null);
        Assert.InRange(Bunny.position.x - onlooker.position.x, 1000, 1001);
    }

    [Fact]
    public void TheFoxClosesInWithItsAlarmAndEatsTheBunny()
    {
        Start();
        Until(() => Bunny.position.x > 16.2f);
        // Hitting the rock slows the bunny so the fox closes in.
        Run("tap");
        AudioSource alarm = GameManager.Fox.GetComponent<AudioSource>();
        Until(() => alarm.isPlaying);
        float volume = alarm.volume;
        Run("wait 0.1");
        UISprite bar = Find("Bar").GetComponent<UISprite>();
        // At first the bar is at most a quarter full with no green; the alarm then grows louder.
        Assert.InRange(bar.fillAmount, 0, 0.25f);
        Assert.Equal(0, bar.color.g);
        Until(() => alarm.volume > volume);

        Until(() => Find("FoxSprite").GetComponent<Animator>().state == "Eat");
        Assert.Contains("FoxSprite plays fox_eat", Output);
        Assert.False(GameManager.Player.enabled);
        Run("wait 3.1");
        Assert.Equal(-45, GameManager.Fox.transform.position.x);
    }

    [Fact]
    public void TheGoldenCarrotCompletesTheLevel()
    {
        Start();
        GameObject bunny = Bunny.gameObject;
        Until(() => !bunny.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("LastCompletedStage"));
        Assert.Contains("Analytics: LevelCompleted LevelNum=1", Output);
        UISprite black = GameManager.UIElements.BlackScreen;
        // The map must load within 2 s, 120 frames, with the level's black screen fully shown;
        // loading it unlocks stage 2.
        Until(() => Application.loadedLevelName == "WorldMap", 2);
        Assert.Equal(1, black.alpha);
        Assert.Equal(2, PlayerPrefs.GetInt("LastUnlockedStage"));
        Assert.Equal("Stage2", Camera.main.GetComponent<Follow>().Target.name);
    }

    [Fact]
    public void TheMusicButtonTogglesTheMusicAndShowsIt()
    {
        Start();
        AudioSource music = Find("Music").GetComponent<AudioSource>();
        Run("send MusicButton OnClick");
        Assert.False(music.isPlaying);
        // The music object outlives the reload, so the same AudioSource is checked; alpha 0.5
        // marks muted and 1 playing.
        Load("Level1");
        Assert.Equal(0.5f, Find("MusicButton").GetComponent<UISprite>().alpha);
        Run("send MusicButton OnClick");
        Assert.True(music.isPlaying);
        Assert.Equal(1, Find("MusicButton").GetComponent<UISprite>().alpha);
    }

    [Fact]
    public void TheCameraFollowsTheBunnyAndTheBackgroundMovesWithParallax()
    {
        Start();
        Run("wait 1");
        Transform camera = Camera.main.transform;
        Assert.Equal(Bunny.position.x, camera.position.x);
        // The background sits at half the camera's x, at most 0.1 below it.
        Assert.InRange(Find("Background").transform.position.x - camera.position.x * 0.5f, -0.1f, 0);
    }

    [Fact]
    public void StopsBeatTheCarrotWhichBeatsTheRock()
    {
        Start();
        // The carrot comes first, then the rock: the rock wins within a second and its slow ends
        // within 1.5 s.
        Until(() => !Find("Rock").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(16, Speed);
        Until(() => Speed == 4, 1);
        Until(() => Speed == 10, 1.5f);

        // A spider stops even a boosted bunny, and the boost outlasts its one-second hold, since
        // speed is 16 after it.
        GameManager.Bunny.CollectCarrot();
        GameManager.Bunny.HitASpider();
        Assert.Equal(0, Speed);
        Run("wait 1.1");
        Assert.Equal(16, Speed);
    }

    [Fact]
    public void APuntFreesTheBunnyFromATrapButNotFromAnEagle()
    {
        Start();
        Run("wait 0.1");
        GameManager.Bunny.HitATrap();
        // A punt frees a trapped bunny at the punt's upward 5.
        GameManager.Bunny.HitArmadillo(new Vector3(0, 5, 0));
        Assert.Equal(10, Speed);
        Assert.Equal(5, Body.velocity.y);

        GameManager.Bunny.HitAEagle(Find("Eagle").transform);
        // An eagle's hold ignores the punt.
        GameManager.Bunny.HitArmadillo(new Vector3(0, 5, 0));
        Assert.Equal(0, Speed);
        Assert.Equal(0, Body.velocity.y);
        Run("wait 1.1");
        Assert.Equal(10, Speed);
        Assert.Equal(3, Body.gravityScale);
    }

    [Fact]
    public void APermanentJumpLockHoldsUntilALaterNonPermanentOne()
    {
        Start();
        Run("wait 0.2");
        GameManager.Bunny.DisableJump(true);
        // A permanent lock survives EnableJump, so this tap leaves the bunny at ground height.
        GameManager.Bunny.EnableJump();
        Run("tap");
        Run("wait 0.1");
        Assert.Equal(0.5f, Bunny.position.y, 2);

        GameManager.Bunny.DisableJump(false);
        // A later non-permanent lock replaces it and EnableJump clears it, so the tap jumps.
        GameManager.Bunny.EnableJump();
        Run("tap");
        Run("wait 0.1");
        Assert.True(Bunny.position.y > 1);
    }

    static float Highest(float seconds)
    {
        // Reads the height before each frame and then advances one, so the height after the final
        // frame isn't sampled.
        float highest = Bunny.position.y;
        for (int frame = 0; frame < seconds * 60; frame++, Engine.Frame())
            highest = System.Math.Max(highest, Bunny.position.y);
        return highest;
    }
}
