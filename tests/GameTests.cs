/*
 * Drives the game end to end through the Host and Assets helpers. Most tests boot the game as
 * normal start-up does, feed it taps, frames and platform contacts, then check the singletons,
 * PlayerPrefs and the lines written to Host.Log. Ball, Levels, Bar and Fill are shared lookups
 * that RuleTests also reads. Tests run one at a time because SingletonMono instances are global.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game is made of singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, started as the example starts it.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Host.Reset runs before each one and no test
    /// starts from the state an earlier test left.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
    }

    public static ball Ball => SingletonMono<ball>.Instance;
    public static LoadLevel Levels => SingletonMono<LoadLevel>.Instance;
    public static GameObject Bar => SingletonMono<GameUI>.Instance.gameObject;
    /// <summary>
    /// Fill is the progress bar's fillAmount, kept within 0 to 1 by Unity. It is read from the
    /// progressBar_image child of the GameUI object.
    /// </summary>
    public static float Fill => DisplayUtil.GetChild(Bar, "progressBar_image", true).GetComponent<Image>().fillAmount;

    [Fact]
    public void Start_loads_the_ui_scene_the_saved_level_and_the_skin()
    {
        // Saving index 1 before Boot makes start-up load level 1, whose finish sits at x=30. The
        // bar text then reads "2", one above the index.
        PlayerPrefs.SetInt("currentIndex", 1);
        Assets.Boot();

        Assert.Equal(2, Levels.maxIndex);
        Assert.Equal(30, SingletonMono<Map>.Instance.endPos.x);
        Assert.Equal("1001", Ball.transform.parent.name);
        Assert.Equal(new Vector3(0, 1), Ball.transform.position);
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
        Assert.Equal("2", DisplayUtil.GetChild(Bar, "progressBar_text", true).GetComponent<Text>().text);
        Assert.Equal(0, Fill);
        Assert.Contains("Debug.Log: GameMain state Start, progress 0", Host.Log);
        Assert.Contains("Debug.Log: GameUIModule star count 0", Host.Log);
    }

    [Fact]
    public void Tap_makes_the_ball_jump()
    {
        Assets.Boot();
        Host.Tap();
        Host.Frame();

        Assert.Equal(10, Ball.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void Platforms_carry_the_ball_record_checkpoints_and_light_up()
    {
        Assets.Boot();
        Transform skin = Ball.transform.parent;
        Collider2D foothold = null;
        // Captures the collider the ball passes to collision listeners, so the test can check it
        // is the moving platform's first collider.
        Ball.collisionEnter2DEvent += (collision, touched) => foothold = touched;
        Assets.Land("moving");
        Assert.Same(Assets.Platform("moving").collider2Ds[0], foothold);
        SpriteRenderer lamp = Assets.Platform("moving").GetComponent<SpriteRenderer>();
        Assert.Equal("lit", lamp.sprite.name);
        // While landed, the ball is parented to the platform, so three frames of platform motion
        // change its world x without any tap.
        Assert.Same(Assets.Platform("moving").transform.parent, Ball.transform.parent);
        float x = Ball.transform.position.x;
        Host.Frame(3);
        Assert.NotEqual(x, Ball.transform.position.x);

        Assets.Leave("moving");
        Assert.Equal("unlit", lamp.sprite.name);
        Assert.Same(skin, Ball.transform.parent);

        Assets.Land("checkpoint");
        // Landing on the checkpoint makes (10,1) the revive position that later revives return to.
        Assert.Equal(new Vector3(10, 1), SingletonMono<ReviveManager>.Instance.getRevivePostion());

        Host.Frame();
        Collider2D collider = Assets.Platform("hazard").collider2Ds[0];
        // setTrigger and setCollision switch the hazard between trigger and solid, and both are
        // checked on the same collider instance.
        SingletonMono<Map>.Instance.setTrigger();
        Assert.True(collider.isTrigger);
        SingletonMono<Map>.Instance.setCollision();
        Assert.False(collider.isTrigger);
    }

    [Fact]
    public void Progress_follows_the_ball_between_start_and_finish()
    {
        Assets.Boot();
        // Level 0 runs from x=0 to a finish at x=20, so x=5.5 gives 5.5/20 = 0.275 fill. Progress
        // is expected to be 27, not 28, so 27.5 is cut down rather than rounded.
        Ball.transform.position = new Vector3(5.5f, 1);
        Host.Frame();

        Assert.Equal(0.275f, Fill, 4);
        Assert.Equal(27, SingletonMono<gameResult>.Instance.Progress);
    }

    [Fact]
    public void Finish_wins_the_round()
    {
        Assets.Boot();
        Assets.Land("finish");

        // A win reports Win to the page, vibrates, moves the saved index from 0 to 1, adds 150
        // gold, fills the bar and freezes the ball by making its body kinematic.
        Assert.Contains("Application.ExternalCall: PrintScreen(Win, 3)", Host.Log);
        Assert.Contains("Handheld.Vibrate", Host.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("currentIndex", 0));
        Assert.Equal(150, SingletonMono<goldManager>.Instance.getGold());
        Assert.Equal(1, Fill);
        Assert.True(Ball.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void Hazard_loses_and_the_next_tap_continues_from_the_checkpoint()
    {
        Assets.Boot();
        Assets.Land("checkpoint");
        Assets.Land("hazard");

        // The death sound is either die or die2. The Lose report's second argument must match it:
        // 2 for die2, 1 otherwise.
        string sound = Host.Log.Find(line => line.StartsWith("AudioSource.PlayOneShot: die"));
        Assert.Contains("Application.ExternalCall: PrintScreen(Lose, " + (sound.EndsWith("die2") ? 2 : 1) + ")", Host.Log);
        Assert.True(Ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(Ball.gameObject.activeSelf);

        // After a loss, a tap and four frames bring the ball back at the checkpoint, not at the
        // spawn point.
        Host.Tap();
        Host.Frame(4);
        Assert.True(Ball.gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 1), Ball.transform.position);
    }

    [Fact]
    public void Levels_go_on_to_the_next_wrap_after_the_last_and_come_from_the_cache()
    {
        Assets.Boot();
        SingletonMono<gameResult>.Instance.nextStart();
        Host.Frame(3);
        Assert.Equal(1, Levels.currentIndex);
        Assert.Equal(30, SingletonMono<Map>.Instance.endPos.x);
        // Level 1 is the last, so saving the cache stores 0 as the next index: play wraps back to
        // the first level.
        Assert.True(Levels.isLastLevel());
        Levels.SaveLevelCache();
        Assert.Equal(0, PlayerPrefs.GetInt("currentIndex", -1));

        // Level 0's object is already cached, so the next start loads it from there, and its
        // finish is at x=20.
        Assert.True(Levels.isGameObject("bg_0"));
        Levels.nextStart();
        Host.Frame(3);
        Assert.Equal(0, Levels.currentIndex);
        Assert.Equal(20, SingletonMono<Map>.Instance.endPos.x);
    }

    [Fact]
    public void Restart_puts_the_ball_back_at_the_start()
    {
        Assets.Boot();
        Assets.Land("checkpoint");
        SingletonMono<gameResult>.Instance.reStart();
        Host.Frame(3);

        Assert.Equal(new Vector3(0, 1), Ball.transform.position);
    }

    [Fact]
    public void Changing_the_skin_swaps_the_ball_at_the_spawn_point()
    {
        Assets.Boot();
        ball old = Ball;
        SingletonMono<Map>.Instance.ChanglePlayer("1001");
        Host.Frame();

        // The == operator on a Unity object reports a destroyed component as null even though the
        // C# reference is still set. NotSame then confirms that a new ball replaced it.
        Assert.True(old == null);
        Assert.NotSame(old, Ball);
        Assert.Equal(new Vector3(0, 1), Ball.transform.position);
    }

    [Fact]
    public void Gold_is_added_spent_and_refused_when_short()
    {
        Assets.Boot();
        goldManager gold = SingletonMono<goldManager>.Instance;
        // 10 + 5 = 15, so spending 20 is refused and leaves 15. Spending exactly 15 succeeds and
        // leaves 0, so even 1 can no longer be spent.
        gold.setGold(10);
        gold.addGold(5);

        Assert.False(gold.useGold(20));
        Assert.Equal(15, gold.getGold());
        Assert.True(gold.canUseGold(15));
        Assert.True(gold.useGold(15));
        Assert.False(gold.canUseGold(1));
    }

    [Fact]
    public void Star_count_goes_to_lua()
    {
        Assets.Boot();
        // Setting TriggerCount by itself produces the star-count log line with the new value.
        SingletonMono<PropManage>.Instance.TriggerCount = 3;

        Assert.Contains("Debug.Log: GameUIModule star count 3", Host.Log);
    }

    [Fact]
    public void Moving_platforms_go_back_and_forth()
    {
        // Both movers sit on one object, so x and y move on their own cycles. After 20 frames in
        // total, x has come back to 0, showing a full out-and-back cycle.
        GameObject mover = new GameObject("mover");
        ImoveRight right = mover.AddComponent<ImoveRight>();
        right.moveXVla = 2;
        right.moveTime = 1;
        ImoveUp up = mover.AddComponent<ImoveUp>();
        up.moveYVla = 3;
        up.moveTime = 1;

        Host.Frame(5);
        Assert.Equal(1.5f, mover.transform.localPosition.x, 3);
        Host.Frame(5);
        Assert.Equal(3, mover.transform.localPosition.y, 3);
        Host.Frame(10);
        Assert.Equal(0, mover.transform.localPosition.x, 3);
    }

    [Fact]
    public void Sprites_show_and_logo_music_follows_the_saved_key()
    {
        Assets.Boot();
        Assert.Equal("background", DisplayUtil.FindChild(SingletonMono<Map>.Instance.gameObject, "background").GetComponent<SpriteRenderer>().sprite.name);
        List<logoSound> logos = SingletonMono<SoundManager>.Instance.logoSounds;
        AudioSource music = logos[0].GetComponent<AudioSource>();
        Assert.False(music.enabled);
        logos[0].setMusic(true);
        Assert.True(music.enabled);
        // Destroy only takes effect at the end of a frame, so a frame is run before checking that
        // the list has dropped the destroyed logo.
        Object.Destroy(logos[0].gameObject);
        Host.Frame();
        Assert.Empty(logos);

        Host.Reset();
        // With music_Key saved as 1 before booting, the logo music starts enabled.
        PlayerPrefs.SetInt("music_Key", 1);
        Assets.Boot();
        Assert.True(SingletonMono<SoundManager>.Instance.logoSounds[0].GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void Level_names_sort_by_number()
    {
        List<string> names = new List<string> { "10", "9", "1" };
        // An ordinal sort would give "1", "10", "9". The comparer orders names by their numeric
        // value instead.
        names.Sort(new LoadLevel.NumericStringComparer());

        Assert.Equal(new[] { "1", "9", "10" }, names);
    }
}
